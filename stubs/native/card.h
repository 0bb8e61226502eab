/* The card file shared by the SSCard and NationECCode stand-ins: UTF-8 key=value lines that
 * describe the person whose card, ID card or e-voucher lies on the reader. Its path is
 * $CARD_FILE, else card.txt in the working directory; no file means nothing is presented. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* copies the value of key into v (size n); returns 1 when the file has it non-empty */
static int card_field(const char *key, char *v, size_t n)
{
    const char *path = getenv("CARD_FILE");
    FILE *fp = fopen(path && *path ? path : "card.txt", "r");
    char line[512];
    size_t kn = strlen(key);
    v[0] = 0;
    if (!fp) return 0;
    while (fgets(line, sizeof line, fp)) {
        char *e = line + strlen(line);
        while (e > line && (e[-1] == '\n' || e[-1] == '\r' || e[-1] == ' ')) *--e = 0;
        if (!strncmp(line, key, kn) && line[kn] == '=') {
            snprintf(v, n, "%s", line + kn + 1);
            break;
        }
    }
    fclose(fp);
    return v[0] != 0;
}
