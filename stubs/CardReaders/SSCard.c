/* Stand-in for SSCard.dll, the social-security card reader driver (Init, ReadCardBas, ReadSFZ):
 * answers from the card file (see card.h). VerifyPIN, ChangePIN and GetQRBase are never called. */
#include "card.h"

int Init(const char *url, const char *user)
{
    return url && user ? 0 : -1;
}

/* out: "area|certno|cardno|sn|name|"; sign: key "sign" of the card file, "" when absent */
int ReadCardBas(char *out, int outLen, char *sign, int signLen)
{
    char s[4096];
    put(sign, signLen, "");
    if (card_bas(out, outLen)) return -1;
    if (!card_get("sign", s, sizeof s, NULL, 0)) put(sign, signLen, s);
    return 0;
}

/* out: {"IDCardNo":"certno"} */
int ReadSFZ(char *out, int outLen, char *sign, int signLen)
{
    char c[256], e[1600], buf[1700];
    put(sign, signLen, "");
    if (card_get("certno", c, sizeof c, out, outLen)) return -1;
    esc(e, sizeof e, c);
    snprintf(buf, sizeof buf, "{\"IDCardNo\":\"%s\"}", e);
    put(out, outLen, buf);
    if (!card_get("sign", e, sizeof e, NULL, 0)) put(sign, signLen, e);
    return 0;
}
