/* Stand-in on Linux for the Windows and OEM DLLs that OSDUtility calls (mapped by
 * OSDUtility.exe.config): Kernel32.dll, WMI_DLL32.dll, vCapture32.dll (the USB capture device),
 * user32.dll and gdi32.dll. Nothing is drawn on screen. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* libgdiplus frees the bitmap that Mono's Bitmap.GetHbitmap hands out as a handle. */
extern int GdipDisposeImage(void *image);

/* Kernel32.dll: the LANGID of the language that LANG names. */
unsigned short GetUserDefaultUILanguage(void)
{
    const char *lang = getenv("LANG");
    if (lang == NULL)
        return 1033;
    if (strncmp(lang, "fr", 2) == 0)
        return 1036;
    if (strncmp(lang, "es", 2) == 0)
        return 3082;
    if (strncmp(lang, "ja", 2) == 0)
        return 1041;
    return 1033;
}

/* WMI_DLL32.dll: a UTF-16 copy of the first line of a DMI file, empty where unreadable. */
static unsigned short *dmi_string(const char *path, unsigned short *text, int size)
{
    char line[128] = "";
    FILE *file = fopen(path, "r");
    int i;
    if (file != NULL) {
        if (fgets(line, sizeof line, file) == NULL)
            line[0] = '\0';
        fclose(file);
    }
    for (i = 0; i < size - 1 && line[i] != '\0' && line[i] != '\n'; i++)
        text[i] = (unsigned char)line[i];
    text[i] = 0;
    return text;
}

void *GetSerial(void)
{
    static unsigned short serial[128];
    return dmi_string("/sys/class/dmi/id/product_serial", serial, 128);
}

void *GetSku(void)
{
    static unsigned short sku[128];
    return dmi_string("/sys/class/dmi/id/product_sku", sku, 128);
}

/* vCapture32.dll: each call is told on standard error. */
void vCapture_Init(void) { fprintf(stderr, "vCapture_Init\n"); }
void vCapture_Close(void) { fprintf(stderr, "vCapture_Close\n"); }
void vCapture_SetParentHWND(void *hWnd) { fprintf(stderr, "vCapture_SetParentHWND %p\n", hWnd); }
void vCapture_SetFunctionKeyMode(int iMode) { fprintf(stderr, "vCapture_SetFunctionKeyMode %d\n", iMode); }

/* user32.dll and gdi32.dll: success and non-zero handles. */
void *GetDC(void *hWnd) { return (void *)1; }
int ReleaseDC(void *hWnd, void *hDC) { return 1; }
void *CreateCompatibleDC(void *hDC) { return (void *)1; }
int DeleteDC(void *hDC) { return 1; }
void *SelectObject(void *hDC, void *hObject) { return (void *)1; }
int DeleteObject(void *hObject) { return GdipDisposeImage(hObject) == 0; }
int UpdateLayeredWindow(void *hWnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc,
                        void *pptSrc, int crKey, void *pblend, int dwFlags) { return 1; }
