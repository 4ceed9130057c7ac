/* Stand-in for SSCardDriver.dll, the reader's ID-card OCR (iReadSFZ): answers from the card file
 * (see card.h). iReadCardUnclassifiedBas and iGetQRBase are never called. */
#include "card.h"

/* the caller gives 1024 bytes and no length; out "certno^name^", the ID number in field 1 */
int iReadSFZ(char *out)
{
    char c[256], nm[256], buf[600];
    if (card_get("certno", c, sizeof c, out, 1024) || card_get("name", nm, sizeof nm, out, 1024))
        return -1;
    snprintf(buf, sizeof buf, "%s^%s^", c, nm);
    put(out, 1024, buf);
    return 0;
}
