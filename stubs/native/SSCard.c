/* Stand-in for SSCard.dll, the social-security card reader (also reads the resident ID card).
 * It answers from the card file (card.h): a social-security card is presented when the file
 * gives card_sn, an ID card when it gives certno and name. The signing-server URL handed to
 * Init is kept and never called. */
#include "card.h"

static char url[256], user[64];

static int fail(char *out, int n, const char *msg)
{
    snprintf(out, n, "%s", msg);
    return -1;
}

int Init(const char *pURL, const char *pUser)
{
    if (!pURL || !*pURL) return -1;
    snprintf(url, sizeof url, "%s", pURL);
    snprintf(user, sizeof user, "%s", pUser ? pUser : "");
    return 0;
}

/* admdvs|certno|card_no|card_sn|name| */
int ReadCardBas(char *pOutBuff, int nOutBuffLen, char *pSignBuff, int nSignBuffLen)
{
    char admdvs[64], certno[64], card_no[64], card_sn[64], name[128];
    if (nSignBuffLen > 0) pSignBuff[0] = 0;
    if (!url[0]) return fail(pOutBuff, nOutBuffLen, "读卡器未初始化");
    if (!card_field("card_sn", card_sn, sizeof card_sn))
        return fail(pOutBuff, nOutBuffLen, "未检测到社保卡");
    card_field("admdvs", admdvs, sizeof admdvs);
    card_field("certno", certno, sizeof certno);
    card_field("card_no", card_no, sizeof card_no);
    card_field("name", name, sizeof name);
    snprintf(pOutBuff, nOutBuffLen, "%s|%s|%s|%s|%s|", admdvs, certno, card_no, card_sn, name);
    return 0;
}

/* certno^name^gender^nationality^birthday^ */
int ReadSFZ(char *pOutBuff, int nOutBuffLen, char *pSignBuff, int nSignBuffLen)
{
    char certno[64], name[128], gender[8], naty[8], brdy[16];
    if (nSignBuffLen > 0) pSignBuff[0] = 0;
    if (!url[0]) return fail(pOutBuff, nOutBuffLen, "读卡器未初始化");
    if (!card_field("certno", certno, sizeof certno) || !card_field("name", name, sizeof name))
        return fail(pOutBuff, nOutBuffLen, "未检测到身份证");
    card_field("gender", gender, sizeof gender);
    card_field("nationality", naty, sizeof naty);
    card_field("birthday", brdy, sizeof brdy);
    snprintf(pOutBuff, nOutBuffLen, "%s^%s^%s^%s^%s^", certno, name, gender, naty, brdy);
    return 0;
}

/* the holder keys the PIN on the reader's pad: it passes when a card is presented */
int VerifyPIN(char *pOutBuff, int nOutBuffLen)
{
    char card_sn[64];
    if (!card_field("card_sn", card_sn, sizeof card_sn))
        return fail(pOutBuff, nOutBuffLen, "未检测到社保卡");
    if (nOutBuffLen > 0) pOutBuff[0] = 0;
    return 0;
}

int ChangePIN(char *pOutBuff, int nOutBuffLen)
{
    return VerifyPIN(pOutBuff, nOutBuffLen);
}

/* the electronic social-security card's QR code carries the card's base record */
int GetQRBase(int nTimeout, char *pOutBuff, int nOutBuffLen, char *pSignBuff, int nSignBuffLen)
{
    return ReadCardBas(pOutBuff, nOutBuffLen, pSignBuff, nSignBuffLen);
}
