/* Stand-in for user32.dll (Windows): the one game window that Localizator finds and titles.
   Keeps the window's title and prints it when it is set. */
#include <stdint.h>
#include <stdio.h>

static char title[1024];

static void to_utf8(const uint16_t *text, char *out, size_t size)
{
    size_t n = 0;
    for (; text && *text && n + 4 < size; text++)
    {
        uint32_t c = *text;
        if (c >= 0xD800 && c <= 0xDBFF && text[1] >= 0xDC00 && text[1] <= 0xDFFF)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (text[1] - 0xDC00);
            text++;
        }
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xF0 | c >> 18); out[n++] = (char)(0x80 | (c >> 12 & 0x3F)); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

void *FindWindow(const uint16_t *className, const uint16_t *windowName)
{
    return (void *)1;
}

int SetWindowText(void *window, const uint16_t *text)
{
    if (window != (void *)1)
        return 0;
    to_utf8(text, title, sizeof title);
    printf("Window title: %s\n", title);
    fflush(stdout);
    return 1;
}

const char *GetWindowTitle(void)
{
    return title;
}
