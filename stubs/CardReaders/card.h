/* Stand-in helper shared by the card-reader stand-ins (SSCard.dll, SSSE32.dll, SSCardDriver.dll,
 * NationECCode.dll): reads what is "on the card" from the card file that the person running the
 * program writes, path in $DORDAVIK_CARD (default card.txt in the working folder), key=value lines. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* NUL-terminated copy truncated to n bytes */
static void put(char *out, long n, const char *s)
{
    if (out && n > 0) snprintf(out, n, "%s", s);
}

/* value of key into val; 0 if found, else -1 with the reason in err (when err != NULL) */
static int card_get(const char *key, char *val, size_t n, char *err, long en)
{
    const char *path = getenv("DORDAVIK_CARD");
    char line[1024], msg[512];
    FILE *f;
    int found = 0;
    if (!path || !*path) path = "card.txt";
    if (!(f = fopen(path, "r"))) {
        snprintf(msg, sizeof msg, "未检测到卡片（卡文件%s不存在）", path);
        if (err) put(err, en, msg);
        return -1;
    }
    while (!found && fgets(line, sizeof line, f)) {
        char *k = line, *eq = strchr(line, '='), *v;
        if (!eq) continue;
        *eq = 0;
        if (!strncmp(k, "\xEF\xBB\xBF", 3)) k += 3;
        k = trim(k);
        v = trim(eq + 1);
        if (!strcmp(k, key) && *v) {
            snprintf(val, n, "%s", v);
            found = 1;
        }
    }
    fclose(f);
    if (!found) {
        snprintf(msg, sizeof msg, "卡文件%s缺少%s", path, key);
        if (err) put(err, en, msg);
    }
    return found ? 0 : -1;
}

/* card face text "area|certno|cardno|sn|name|" into out; 0 or -1 with the reason in out */
static __attribute__((unused)) int card_bas(char *out, long n)
{
    char a[256], c[256], no[256], sn[256], nm[256], buf[1300];
    if (card_get("area", a, sizeof a, out, n) || card_get("certno", c, sizeof c, out, n) ||
        card_get("cardno", no, sizeof no, out, n) || card_get("sn", sn, sizeof sn, out, n) ||
        card_get("name", nm, sizeof nm, out, n))
        return -1;
    snprintf(buf, sizeof buf, "%s|%s|%s|%s|%s|", a, c, no, sn, nm);
    put(out, n, buf);
    return 0;
}

/* s with " \ and control characters escaped for a JSON string */
static __attribute__((unused)) void esc(char *d, size_t n, const char *s)
{
    size_t i = 0;
    for (; *s && i + 7 < n; s++) {
        unsigned char ch = (unsigned char)*s;
        if (ch == '"' || ch == '\\') { d[i++] = '\\'; d[i++] = ch; }
        else if (ch < 0x20) i += sprintf(d + i, "\\u%04x", ch);
        else d[i++] = ch;
    }
    d[i] = 0;
}
