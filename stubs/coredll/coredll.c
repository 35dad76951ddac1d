/*
 * Stand-in for coredll.dll, the Windows CE system library, built as libcoredll.so into the
 * program folder, where Mono finds it for DllImport("coredll.dll") and DllImport("coredll").
 * It holds only the calls the programs make. Text measuring hands on to libgdiplus: under Mono
 * Font.ToHfont() returns the GDI+ font, which is what SelectObject receives here. The phone it
 * stands for runs no other program of the product (no window is found), has LED_COUNT LEDs of
 * which the last is the vibrator, and each call that reaches it writes one line to stderr.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

/* ---- libgdiplus ---- */
typedef struct { float X, Y, Width, Height; } GpRectF;
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
extern int GdipGetImageGraphicsContext(void *image, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipDisposeImage(void *image);
extern int GdipMeasureString(void *graphics, const uint16_t *string, int length, void *font,
                             const GpRectF *layoutRect, void *format, GpRectF *boundingBox,
                             int *codepointsFitted, int *linesFilled);
#define PixelFormat32bppARGB 0x26200A

typedef struct { int32_t left, top, right, bottom; } RECT;

/* A device context: a scratch GDI+ surface and the font selected into it. */
typedef struct {
    void *bitmap;
    void *graphics;
    void *font;
} DC;

/* UTF-8 (as Mono passes a string) to UTF-16, at most max units. Returns the unit count. */
static int utf8_to_utf16(const char *s, uint16_t *out, int max)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && n < max) {
        uint32_t c = *p++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (extra)
            c &= 0x3F >> extra;
        while (extra-- && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000 && n + 1 < max) {
            c -= 0x10000;
            out[n++] = (uint16_t)(0xD800 | (c >> 10));
            out[n++] = (uint16_t)(0xDC00 | (c & 0x3FF));
        } else if (c < 0x10000) {
            out[n++] = (uint16_t)c;
        } else {
            break;
        }
    }
    return n;
}

void *GetDC(void *hWnd)
{
    DC *dc = calloc(1, sizeof(DC));
    (void)hWnd;
    if (GdipCreateBitmapFromScan0(1, 1, 0, PixelFormat32bppARGB, NULL, &dc->bitmap) != 0 ||
        GdipGetImageGraphicsContext(dc->bitmap, &dc->graphics) != 0) {
        if (dc->bitmap)
            GdipDisposeImage(dc->bitmap);
        free(dc);
        return NULL;
    }
    return dc;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    DC *dc = hDC;
    (void)hWnd;
    if (!dc)
        return 0;
    GdipDeleteGraphics(dc->graphics);
    GdipDisposeImage(dc->bitmap);
    free(dc);
    return 1;
}

/* Only fonts are selected into a DC here. Returns the object selected before. */
void *SelectObject(void *hdc, void *obj)
{
    DC *dc = hdc;
    void *old;
    if (!dc)
        return NULL;
    old = dc->font;
    dc->font = obj;
    return old;
}

/* The GDI+ font behind a handle belongs to its Font, which frees it: nothing to do. */
int DeleteObject(void *obj)
{
    return obj != NULL;
}

#define DT_WORDBREAK 0x00000010
#define DT_CALCRECT 0x00000400

/*
 * Measures only (DT_CALCRECT): wraps at the rectangle's width when DT_WORDBREAK is given and
 * writes back the size the text needs in the selected font. Returns the text height.
 */
int DrawText(void *hdc, const char *text, int count, RECT *rect, unsigned format)
{
    DC *dc = hdc;
    GpRectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    int len, fitted, lines, max;
    uint16_t *wide;

    if (!dc || !dc->font || !text || !rect)
        return 0;
    max = (int)strlen(text);
    if (count >= 0 && count < max)
        max = count;
    wide = malloc(sizeof(uint16_t) * (max + 1));
    len = utf8_to_utf16(text, wide, max);
    if ((format & DT_WORDBREAK) && rect->right > rect->left)
        layout.Width = (float)(rect->right - rect->left);
    if (len > 0 && GdipMeasureString(dc->graphics, wide, len, dc->font, &layout, NULL, &box, &fitted, &lines) != 0)
        box.Width = box.Height = 0;
    free(wide);
    if (format & DT_CALCRECT) {
        rect->right = rect->left + (int32_t)ceilf(box.Width);
        rect->bottom = rect->top + (int32_t)ceilf(box.Height);
    }
    return (int)ceilf(box.Height);
}

/* ---- windows and messages ---- */

/* No window of another program exists here. */
void *FindWindow(const char *className, const char *windowName)
{
    fprintf(stderr, "coredll: FindWindow(%s, %s) = 0x0\n", className ? className : "NULL",
            windowName ? windowName : "NULL");
    return NULL;
}

int SendMessage(void *hWnd, uint32_t msg, int64_t wParam, int64_t lParam)
{
    fprintf(stderr, "coredll: SendMessage(0x%lx, %u, %lld, %lld)\n", (unsigned long)(uintptr_t)hWnd, msg, (long long)wParam,
            (long long)lParam);
    return 0;
}

/* ---- named events ---- */

typedef struct Event {
    struct Event *next;
    int handles;
    int manualReset;
    int signalled;
    char name[];
} Event;

static Event *events;

/* An event of the same name is the same event; it lasts until its last handle is closed. */
void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
    Event *e;
    (void)attributes;
    for (e = events; e && name; e = e->next)
        if (strcmp(e->name, name) == 0)
            break;
    if (!e) {
        const char *n = name ? name : "";
        e = calloc(1, sizeof(Event) + strlen(n) + 1);
        strcpy(e->name, n);
        e->manualReset = manualReset;
        e->signalled = initialState;
        e->next = events;
        events = e;
    }
    e->handles++;
    fprintf(stderr, "coredll: CreateEvent(%s)\n", e->name);
    return e;
}

/* Only events are closed here. */
int CloseHandle(void *h)
{
    Event **p;
    for (p = &events; *p && *p != h; p = &(*p)->next)
        ;
    if (!*p)
        return 0;
    fprintf(stderr, "coredll: CloseHandle(%s)\n", (*p)->name);
    if (--(*p)->handles == 0) {
        Event *e = *p;
        *p = e->next;
        free(e);
    }
    return 1;
}

#define EVENT_PULSE 1
#define EVENT_RESET 2
#define EVENT_SET 3

int EventModify(void *hEvent, uint32_t function)
{
    Event *e = hEvent;
    static const char *names[] = { "", "pulse", "reset", "set" };
    if (!e || function < EVENT_PULSE || function > EVENT_SET)
        return 0;
    e->signalled = function == EVENT_SET;
    fprintf(stderr, "coredll: EventModify(%s, %s)\n", e->name, names[function]);
    return 1;
}

/* ---- notification LEDs ---- */

#define LED_COUNT 2
#define NLED_COUNT_INFO_ID 0
#define NLED_SUPPORTS_INFO_ID 1
#define NLED_SETTINGS_INFO_ID 2

typedef struct { uint32_t cLeds; } NLED_COUNT_INFO;
typedef struct {
    uint32_t LedNum;
    int64_t lCycleAdjust;
    int32_t fAdjustTotalCycleTime, fAdjustOnTime, fAdjustOffTime, fMetaCycleOn, fMetaCycleOff;
} NLED_SUPPORTS_INFO;
typedef struct {
    uint32_t LedNum;
    int32_t OffOnBlink;
    int64_t TotalCycleTime, OnTime, OffTime;
    int32_t MetaCycleOn, MetaCycleOff;
} NLED_SETTINGS_INFO;

static int32_t ledState[LED_COUNT];

int NLedGetDeviceInfo(uint32_t id, void *output)
{
    if (!output)
        return 0;
    if (id == NLED_COUNT_INFO_ID) {
        ((NLED_COUNT_INFO *)output)->cLeds = LED_COUNT;
        return 1;
    }
    if (id == NLED_SUPPORTS_INFO_ID) {
        NLED_SUPPORTS_INFO *info = output;
        if (info->LedNum >= LED_COUNT)
            return 0;
        /* A vibrator reports a cycle adjust of -1; the notification LED can blink. */
        info->lCycleAdjust = info->LedNum == LED_COUNT - 1 ? -1 : 1000;
        info->fAdjustTotalCycleTime = info->fAdjustOnTime = info->fAdjustOffTime =
            info->LedNum != LED_COUNT - 1;
        info->fMetaCycleOn = info->fMetaCycleOff = 0;
        return 1;
    }
    if (id == NLED_SETTINGS_INFO_ID) {
        NLED_SETTINGS_INFO *info = output;
        if (info->LedNum >= LED_COUNT)
            return 0;
        info->OffOnBlink = ledState[info->LedNum];
        return 1;
    }
    return 0;
}

int NLedSetDevice(uint32_t id, NLED_SETTINGS_INFO *setting)
{
    static const char *states[] = { "off", "on", "blink" };
    if (id != NLED_SETTINGS_INFO_ID || !setting || setting->OffOnBlink < 0 || setting->OffOnBlink > 2)
        return 0;
    if (setting->LedNum >= LED_COUNT) {
        fprintf(stderr, "coredll: LED %u does not exist\n", setting->LedNum);
        return 0;
    }
    ledState[setting->LedNum] = setting->OffOnBlink;
    fprintf(stderr, "coredll: LED %u %s\n", setting->LedNum, states[setting->OffOnBlink]);
    return 1;
}

/* ---- device id ---- */

#define DEVICE_ID_SIZE 20

/*
 * A stable id for this machine and this application: FNV-1a over /etc/machine-id and the
 * application data, stretched to 20 bytes. Returns 0 (S_OK) or an error code.
 */
int GetDeviceUniqueID(const uint8_t *appData, int cbAppData, int version, uint8_t *output,
                      uint32_t *pcbOutput)
{
    char machine[128] = "";
    uint64_t h = 1469598103934665603ULL;
    FILE *f;
    int i;
    if (!appData || cbAppData <= 0 || version != 1 || !pcbOutput)
        return 0x80070057; /* E_INVALIDARG */
    if (!output || *pcbOutput < DEVICE_ID_SIZE) {
        *pcbOutput = DEVICE_ID_SIZE;
        return 0x8007007A; /* ERROR_INSUFFICIENT_BUFFER */
    }
    f = fopen("/etc/machine-id", "r");
    if (f) {
        if (!fgets(machine, sizeof machine, f))
            machine[0] = 0;
        fclose(f);
    }
    for (i = 0; machine[i] && machine[i] != '\n'; i++)
        h = (h ^ (uint8_t)machine[i]) * 1099511628211ULL;
    for (i = 0; i < cbAppData; i++)
        h = (h ^ appData[i]) * 1099511628211ULL;
    for (i = 0; i < DEVICE_ID_SIZE; i++) {
        h = (h ^ (uint64_t)i) * 1099511628211ULL;
        output[i] = (uint8_t)(h >> 56);
    }
    *pcbOutput = DEVICE_ID_SIZE;
    fprintf(stderr, "coredll: GetDeviceUniqueID\n");
    return 0;
}
