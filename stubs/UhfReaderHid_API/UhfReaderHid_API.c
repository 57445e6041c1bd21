/*
 * Stand-in for the reader's native library UhfReaderHid_API.dll and the reader itself: it
 * simulates one UHF RFID reader on USB HID and the tags in its field. It is not the maker's
 * library. Built into libUhfReaderHid_API.so, which Mono loads for "UhfReaderHid_API.dll".
 *
 * UHF_HID_DEVICES lists the device names, separated by '|'. Each name is the path of a text
 * file with one tag per line, hex fields separated by blanks: EPC, TID and optionally USER.
 * Writes change the tags in memory only.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_TAGS 64
#define MAX_EPC 62      /* the PC word counts the EPC in 5 bits of words */
#define MAX_BANK 256    /* the program's read buffer */
#define ERR_OVERFLOW 0x03
#define ERR_NO_TAG 0xFF /* no tag answered */

typedef struct {
    unsigned char epc[MAX_EPC];
    int epclen;
    unsigned char mem[2][MAX_BANK]; /* bank 2 TID, bank 3 USER */
    int memlen[2];
} Tag;

static const unsigned char serial[6] = { 0x53, 0x54, 0x41, 0x4E, 0x44, 0x31 };
static const unsigned char version[3] = { 1, 0, 0 };
/* region, band, lowest frequency (2 bytes), channel count, spacing, hop */
static const unsigned char fcc_plan[7] = { 0x04, 0x01, 0x70, 0xC6, 0x33, 0x04, 0x00 };
static const unsigned char fixed_plans[3][7] = {
    { 0x00, 0x01, 0x73, 0x01, 20, 2, 0 },  /* China 920-925 MHz */
    { 0x01, 0x01, 0x69, 0x01, 20, 2, 0 },  /* China 840-845 MHz */
    { 0x02, 0x00, 0x6C, 0x2E, 4, 12, 0 },  /* ETSI 865-868 MHz */
};

static Tag tags[MAX_TAGS];
static int ntags;
static int connected;
static int turn;
static volatile int inventory; /* 0 off, 1 running, 2 stop sent */
static unsigned char power;
static unsigned char plan[7];

static int parse_hex(const char *s, unsigned char *out, int max)
{
    int n = 0;
    while (n < max && isxdigit((unsigned char)s[2 * n]) && isxdigit((unsigned char)s[2 * n + 1])) {
        char pair[3] = { s[2 * n], s[2 * n + 1], 0 };
        out[n++] = (unsigned char)strtoul(pair, NULL, 16);
    }
    return n;
}

/* The tags answer in turn, one per command; NULL when the field is empty. */
static Tag *next_tag(void)
{
    int n = ntags;
    if (n == 0)
        return NULL;
    if (turn >= n)
        turn = 0;
    return &tags[turn++];
}

/* A tag command takes the air time, then the next tag answers; NULL and an error when none does. */
static Tag *answering_tag(unsigned char *error)
{
    Tag *t;
    usleep(100000);
    if ((t = next_tag()) == NULL)
        error[0] = ERR_NO_TAG;
    return t;
}

/* The UII is the PC word, with the EPC length in words in its top five bits, then the EPC. */
static void put_uii(const Tag *t, unsigned char *uii, unsigned char *len)
{
    uii[0] = (unsigned char)((t->epclen / 2) << 3);
    uii[1] = 0;
    memcpy(uii + 2, t->epc, t->epclen);
    len[0] = (unsigned char)(2 + t->epclen);
}

/* Word address: one byte, or two when bit 7 of the first is set. */
static int word_address(const unsigned char *ptr)
{
    return (ptr[0] & 0x80) ? ((ptr[0] & 0x7F) << 7) | ptr[1] : ptr[0];
}

int SearchHidDevices(unsigned char *szDevices, unsigned char *bLen)
{
    const char *list = getenv("UHF_HID_DEVICES");
    int count;
    memset(szDevices, 0, 256);
    bLen[0] = 0;
    if (list == NULL || list[0] == '\0')
        return 0;
    strncpy((char *)szDevices, list, 255);
    count = 1;
    for (const unsigned char *p = szDevices; *p; p++)
        if (*p == '|')
            count++;
    bLen[0] = (unsigned char)count;
    return 1;
}

int UhfReaderConnect(const char *sPort, unsigned char flagCrc)
{
    char line[4096];
    FILE *f;
    (void)flagCrc;
    if (sPort == NULL || (f = fopen(sPort, "r")) == NULL)
        return 0;
    ntags = 0;
    while (ntags < MAX_TAGS && fgets(line, sizeof line, f)) {
        char *field[3];
        Tag *t = &tags[ntags];
        field[0] = strtok(line, " \t\r\n");
        field[1] = strtok(NULL, " \t\r\n");
        field[2] = strtok(NULL, " \t\r\n");
        if (field[0] == NULL)
            continue;
        t->epclen = parse_hex(field[0], t->epc, MAX_EPC);
        t->memlen[0] = field[1] ? parse_hex(field[1], t->mem[0], MAX_BANK) : 0;
        t->memlen[1] = field[2] ? parse_hex(field[2], t->mem[1], MAX_BANK) : 0;
        ntags++;
    }
    fclose(f);
    connected = 1;
    turn = 0;
    inventory = 0;
    power = 30;
    memcpy(plan, fcc_plan, sizeof plan);
    return 1;
}

int UhfReaderDisconnect(unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    connected = 0;
    ntags = 0;
    inventory = 0;
    return 1;
}

int UhfStartInventory(unsigned char flgAnti, unsigned char Q, unsigned char flagCrc)
{
    (void)flgAnti; (void)Q; (void)flagCrc;
    if (!connected)
        return 0;
    inventory = 1;
    return 1;
}

int UhfReadInventory(unsigned char *uLenUii, unsigned char *uUii)
{
    Tag *t;
    if (!connected || !inventory)
        return 0;
    usleep(100000);
    if (inventory == 2) {
        inventory = 0;
        return 2;
    }
    if ((t = next_tag()) == NULL)
        return 0;
    put_uii(t, uUii, uLenUii);
    return 1;
}

int UhfSendStopCmd(unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    if (inventory)
        inventory = 2;
    return 1;
}

int UhfReadMaxDataFromSingleTag(unsigned char *pwd, unsigned char bank, unsigned char *ptr,
                                unsigned char *datalen, unsigned char *readdata, unsigned char *uii,
                                unsigned char *uiilen, unsigned char *error, unsigned char flagCrc)
{
    Tag *t;
    int start, n;
    (void)pwd; (void)flagCrc;
    if (!connected || (t = answering_tag(error)) == NULL)
        return 0;
    start = 2 * word_address(ptr);
    if ((bank != 2 && bank != 3) || start >= t->memlen[bank - 2]) {
        error[0] = ERR_OVERFLOW;
        return 0;
    }
    n = t->memlen[bank - 2] - start;
    memcpy(readdata, t->mem[bank - 2] + start, n);
    datalen[0] = (unsigned char)(n >> 8);
    datalen[1] = (unsigned char)n;
    put_uii(t, uii, uiilen);
    return 1;
}

int UhfBlockWriteDataToSingleTag(unsigned char *pwd, unsigned char bank, unsigned char *ptr,
                                 unsigned char cnt, unsigned char *writedata, unsigned char *uii,
                                 unsigned char *uiilen, unsigned char *status, unsigned char *error,
                                 unsigned char *writelen, unsigned char flagCrc)
{
    Tag *t;
    int start, n = 2 * cnt;
    (void)pwd; (void)status; (void)flagCrc;
    if (!connected || (t = answering_tag(error)) == NULL)
        return 0;
    start = 2 * word_address(ptr);
    if ((bank != 2 && bank != 3) || start + n > t->memlen[bank - 2]) {
        error[0] = ERR_OVERFLOW;
        return 0;
    }
    memcpy(t->mem[bank - 2] + start, writedata, n);
    put_uii(t, uii, uiilen);
    writelen[0] = (unsigned char)(n >> 8);
    writelen[1] = (unsigned char)n;
    return 1;
}

int UhfGetVersion(unsigned char *bSerial, unsigned char *bVersion, unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    memcpy(bSerial, serial, sizeof serial);
    memcpy(bVersion, version, sizeof version);
    return 1;
}

int UhfGetPower(unsigned char *uPower, unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    uPower[0] = power;
    return 1;
}

int UhfSetPower(unsigned char uPower, unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    power = uPower;
    return 1;
}

int UhfGetFrequency(unsigned char *region, unsigned char *band, unsigned char *minFre,
                    unsigned char *freNumber, unsigned char *freSpace, unsigned char *freHop,
                    unsigned char flagCrc)
{
    (void)flagCrc;
    if (!connected)
        return 0;
    region[0] = plan[0];
    band[0] = plan[1];
    minFre[0] = plan[2];
    minFre[1] = plan[3];
    freNumber[0] = plan[4];
    freSpace[0] = plan[5];
    freHop[0] = plan[6];
    return 1;
}

/* Regions 0x00-0x02 have fixed plans: the reader keeps its own and takes only the hop. */
int UhfSetFrequency(unsigned char region, unsigned char band, unsigned char *minFre,
                    unsigned char freNumber, unsigned char freSpace, unsigned char freHop,
                    unsigned char flagCrc)
{
    unsigned char sent[7] = { region, band, minFre[0], minFre[1], freNumber, freSpace, freHop };
    (void)flagCrc;
    if (!connected)
        return 0;
    memcpy(plan, region <= 0x02 ? fixed_plans[region] : sent, sizeof plan);
    plan[6] = freHop;
    return 1;
}
