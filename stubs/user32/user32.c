/* Stand-in for user32.dll's FlashWindowEx, which Mono cannot find on Linux.
   There is no taskbar to flash here: it flashes nothing and answers that the
   window was not active before the call (0), as FlashWindowEx does then. */
typedef struct
{
    unsigned int cbSize;
    void *hwnd;
    int dwFlags;
    unsigned int uCount;
    int dwTimeout;
} FLASHWINFO;

int FlashWindowEx(FLASHWINFO *pwfi)
{
    (void)pwfi;
    return 0;
}
