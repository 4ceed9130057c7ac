/* Stand-in for the Windows private-profile (ini file) API of kernel32.dll: WritePrivateProfileString,
 * GetPrivateProfileString, GetPrivateProfileSectionNames, working on real ini text files
 * ([section], key=value, ; comments, case-insensitive names, '\' in paths read as '/'). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

typedef struct { char *buf, **l; int n; int crlf, bom; } Ini;

static void fixpath(const char *f, char *p, size_t n)
{
    snprintf(p, n, "%s", f ? f : "");
    for (; *p; p++) if (*p == '\\') *p = '/';
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t')) *--e = 0;
    return s;
}

/* lines of the file, without line ends; n = 0 when the file is missing */
static void load(const char *file, Ini *I)
{
    char path[4096], *p;
    long sz = 0;
    FILE *f;
    fixpath(file, path, sizeof path);
    memset(I, 0, sizeof *I);
    if ((f = fopen(path, "rb"))) { fseek(f, 0, SEEK_END); sz = ftell(f); rewind(f); }
    I->buf = calloc(sz + 1, 1);
    if (f) { sz = (long)fread(I->buf, 1, sz, f); fclose(f); }
    I->l = calloc(sz + 3, sizeof(char *));
    p = I->buf;
    if (!strncmp(p, "\xEF\xBB\xBF", 3)) { I->bom = 1; p += 3; }
    I->crlf = strstr(p, "\r\n") != NULL;
    while (*p) {
        char *e = strchr(p, '\n');
        I->l[I->n++] = p;
        if (!e) break;
        *e = 0;
        if (e > p && e[-1] == '\r') e[-1] = 0;
        p = e + 1;
    }
}

/* the section name when line is a [section] header */
static int section(const char *line, char *name, size_t n)
{
    char tmp[1024], *s, *e;
    snprintf(tmp, sizeof tmp, "%s", line);
    s = trim(tmp);
    if (*s != '[' || !(e = strchr(s, ']'))) return 0;
    *e = 0;
    snprintf(name, n, "%s", trim(s + 1));
    return 1;
}

/* 1 when line is "key=..." for this key (case-insensitive); *val = trimmed value */
static int iskey(const char *line, const char *key, char *val, size_t n)
{
    char tmp[4096], *eq, *k;
    snprintf(tmp, sizeof tmp, "%s", line);
    k = trim(tmp);
    if (*k == ';' || *k == '#' || !(eq = strchr(k, '='))) return 0;
    *eq = 0;
    if (strcasecmp(trim(k), key)) return 0;
    if (val) snprintf(val, n, "%s", trim(eq + 1));
    return 1;
}

/* [start, end) of the section's lines after its header; start = -1 when absent */
static void find(Ini *I, const char *sec, int *start, int *end)
{
    char name[1024];
    int i;
    *start = -1;
    *end = I->n;
    for (i = 0; i < I->n; i++) {
        if (!section(I->l[i], name, sizeof name)) continue;
        if (*start >= 0) { *end = i; return; }
        if (!strcasecmp(name, sec)) *start = i + 1;
    }
}

int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *ret, int size, const char *file)
{
    char val[4096];
    int s, e, i, found = 0;
    Ini I;
    if (!ret || size <= 0) return 0;
    snprintf(val, sizeof val, "%s", def ? def : "");
    if (sec && key) {
        load(file, &I);
        find(&I, sec, &s, &e);
        for (i = s; s >= 0 && i < e && !found; i++) found = iskey(I.l[i], key, val, sizeof val);
        free(I.l);
        free(I.buf);
    }
    snprintf(ret, size, "%s", val);
    return (int)strlen(ret);
}

uint32_t GetPrivateProfileSectionNames(char *buf, uint32_t size, const char *file)
{
    char name[1024];
    uint32_t pos = 0;
    int i;
    Ini I;
    if (!buf || size < 2) return 0;
    load(file, &I);
    for (i = 0; i < I.n; i++) {
        size_t len;
        if (!section(I.l[i], name, sizeof name)) continue;
        len = strlen(name);
        if (pos + len + 2 > size) break;
        memcpy(buf + pos, name, len + 1);
        pos += len + 1;
    }
    buf[pos] = 0;
    if (pos == 0) buf[1] = 0;
    free(I.l);
    free(I.buf);
    return pos;
}

int64_t WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *file)
{
    char path[4096], line[4096];
    int s, e, i, at = -1, skip0 = -1, skip1 = -1;
    FILE *f;
    Ini I;
    if (!sec) return 0;
    load(file, &I);
    find(&I, sec, &s, &e);
    if (!key) { if (s >= 0) { skip0 = s - 1; skip1 = e; } }
    else {
        for (i = s; s >= 0 && i < e && at < 0; i++) if (iskey(I.l[i], key, NULL, 0)) at = i;
        if (!val && at >= 0) { skip0 = at; skip1 = at + 1; }
    }
    fixpath(file, path, sizeof path);
    if (!(f = fopen(path, "wb"))) { free(I.l); free(I.buf); return 0; }
    if (I.bom) fputs("\xEF\xBB\xBF", f);
    snprintf(line, sizeof line, "%s=%s", key ? key : "", val ? val : "");
    if (key && val && s >= 0 && at < 0) { /* new key goes after the section's last non-blank line */
        for (at = e; at > s && !I.l[at - 1][strspn(I.l[at - 1], " \t")]; at--) ;
        for (i = I.n; i > at; i--) I.l[i] = I.l[i - 1];
        I.l[at] = line;
        I.n++;
    } else if (key && val && at >= 0) I.l[at] = line;
    for (i = 0; i < I.n; i++)
        if (i < skip0 || i >= skip1) fprintf(f, "%s%s", I.l[i], I.crlf ? "\r\n" : "\n");
    if (key && val && s < 0) fprintf(f, "[%s]%s%s%s", sec, I.crlf ? "\r\n" : "\n", line, I.crlf ? "\r\n" : "\n");
    fclose(f);
    free(I.l);
    free(I.buf);
    return 1;
}
