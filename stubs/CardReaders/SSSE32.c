/* Stand-in for SSSE32.dll, the USB social-security card reader (ICC_Reader_Open, iReadCardBas):
 * answers from the card file (see card.h). */
#include "card.h"

int ICC_Reader_Open(const char *devName)
{
    return devName && *devName ? 0 : -1;
}

/* the caller gives a 1024-byte buffer and no length; out: "area|certno|cardno|sn|name|" */
int iReadCardBas(int iType, char *out)
{
    if (iType < 1 || iType > 3) {
        put(out, 1024, "卡类型参数错误");
        return -1;
    }
    return card_bas(out, 1024);
}
