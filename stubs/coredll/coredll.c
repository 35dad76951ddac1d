/*
 * Stand-in for coredll.dll, the Windows CE system library, built as libcoredll.so into the
 * program folder, where Mono finds it for DllImport("coredll.dll") and DllImport("coredll").
 * It holds only the calls the programs make. Text measuring hands on to libgdiplus: under Mono
 * Font.ToHfont() returns the GDI+ font, which is what SelectObject receives here.
 */
#include <stdint.h>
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
