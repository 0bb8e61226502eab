/* Stand-in for NationECCode.dll, the national medical-insurance e-voucher (QR code) reader.
 * It answers an ec.query from the card file (card.h): an e-voucher is presented when the file
 * gives ec_token. The platform URL it is handed is never called. OutData is the platform's
 * JSON reply (at most 1024 bytes, the caller's buffer) and the return value "0000"; with no
 * e-voucher scanned it returns "-1" and a message. */
#include "card.h"

const char *NationEcTrans(const char *strUrl, const char *InData, char *OutData)
{
    char token[128], name[128], idtype[8], idno[64], org[64], auth[64], gend[8], brdy[16], naty[8];
    if (!card_field("ec_token", token, sizeof token)) {
        snprintf(OutData, 1024, "未扫描到医保电子凭证");
        return "-1";
    }
    card_field("name", name, sizeof name);
    if (!card_field("id_type", idtype, sizeof idtype)) strcpy(idtype, "01");
    card_field("certno", idno, sizeof idno);
    card_field("admdvs", org, sizeof org);
    card_field("auth_no", auth, sizeof auth);
    card_field("gender", gend, sizeof gend);
    card_field("birthday", brdy, sizeof brdy);
    card_field("nationality", naty, sizeof naty);
    snprintf(OutData, 1024,
             "{\"code\":0,\"message\":\"成功\",\"data\":{\"ecToken\":\"%s\",\"userName\":\"%s\","
             "\"idType\":\"%s\",\"idNo\":\"%s\",\"insuOrg\":\"%s\",\"authNo\":\"%s\","
             "\"gender\":\"%s\",\"birthday\":\"%s\",\"nationality\":\"%s\"}}",
             token, name, idtype, idno, org, auth, gend, brdy, naty);
    return "0000";
}
