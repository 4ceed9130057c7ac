/* Stand-in for NationECCode.dll, the national medical-insurance e-voucher component (NationEcTrans):
 * answers the transTypes cn.nhsa.ec.auth, cn.nhsa.auth.check and ec.query from the card file
 * (see card.h) as {"code":"0","message":"","data":{...}}, or {"code":"-1","message":reason}. */
#include "card.h"

#define OUTLEN 40960 /* the caller's StringBuilder capacity; no length is passed */

/* value of "key" in JSON text in (string or bare token); 1 if found */
static int jget(const char *in, const char *key, char *v, size_t n)
{
    char pat[80];
    const char *p;
    size_t i = 0;
    snprintf(pat, sizeof pat, "\"%s\"", key);
    if (!in || !(p = strstr(in, pat))) return 0;
    p += strlen(pat);
    while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') p++;
    if (*p++ != ':') return 0;
    while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') p++;
    if (*p == '"') {
        for (p++; *p && *p != '"' && i + 1 < n; p++) {
            if (*p == '\\' && p[1]) p++;
            v[i++] = *p;
        }
    } else {
        for (; *p && !strchr(",}] \t\r\n", *p) && i + 1 < n; p++) v[i++] = *p;
    }
    v[i] = 0;
    return 1;
}

static void *fail(char *out, const char *msg)
{
    char e[1200], buf[1300];
    esc(e, sizeof e, msg);
    snprintf(buf, sizeof buf, "{\"code\":\"-1\",\"message\":\"%s\"}", e);
    put(out, OUTLEN, buf);
    return out;
}

void *NationEcTrans(const char *url, const char *in, char *out)
{
    static const char *keys[] = {"ectoken", "name", "idtype", "certno", "insuorg"};
    char type[64], biz[64], auth[80], err[600], v[5][256], e[5][1600], buf[8400];
    int i;
    (void)url;
    if (!jget(in, "transType", type, sizeof type)) return fail(out, "入参缺少transType");
    if (!strcmp(type, "cn.nhsa.ec.auth")) {
        /* the person on the card authenticates; authNo ties the check to this outBizNo */
        if (!jget(in, "outBizNo", biz, sizeof biz) || !*biz) return fail(out, "入参缺少outBizNo");
        if (card_get("certno", v[0], sizeof v[0], err, sizeof err)) return fail(out, err);
        snprintf(buf, sizeof buf, "{\"code\":\"0\",\"message\":\"\",\"data\":{\"authNo\":\"A%s\"}}", biz);
        put(out, OUTLEN, buf);
        return out;
    }
    if (!strcmp(type, "cn.nhsa.auth.check")) {
        if (!jget(in, "outBizNo", biz, sizeof biz) || !jget(in, "authNo", auth, sizeof auth) || !*biz)
            return fail(out, "入参缺少outBizNo或authNo");
        if (auth[0] != 'A' || strcmp(auth + 1, biz))
            return fail(out, "authNo与outBizNo不匹配");
    } else if (strcmp(type, "ec.query")) {
        snprintf(err, sizeof err, "不支持的transType:%s", type);
        return fail(out, err);
    }
    for (i = 0; i < 5; i++) {
        if (card_get(keys[i], v[i], sizeof v[i], err, sizeof err)) return fail(out, err);
        esc(e[i], sizeof e[i], v[i]);
    }
    snprintf(buf, sizeof buf, "{\"code\":\"0\",\"message\":\"\",\"data\":{\"ecToken\":\"%s\",\"userName\":\"%s\","
             "\"idType\":\"%s\",\"idNo\":\"%s\",\"insuOrg\":\"%s\"}}", e[0], e[1], e[2], e[3], e[4]);
    put(out, OUTLEN, buf);
    return out;
}
