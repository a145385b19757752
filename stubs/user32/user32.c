/*
 * user32.dll / kernel32.dll のスタンドイン（Win32API クラスが呼ぶ関数のみ）
 * ビルド時に libuser32.so と libkernel32.so として出力フォルダに置かれる。
 * 知っているトップレベルウィンドウは、MicroGDS のスタンドインが起動中
 * （環境変数 MICROGDS_DRAWING が設定済み）の間の MicroGDS メインウィンドウのみ。
 * MicroGDS はこのプロセス内で動作するため、その所有者はこのプロセス。
 */
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef int (*EnumWindowsProc)(void *hWnd, int lParam);

/* MicroGDS のメインウィンドウ（開いている図面ごとに別のハンドル、未起動なら NULL） */
static void *mg_window(void)
{
    const char *drawing = getenv("MICROGDS_DRAWING");
    unsigned long h = 5381;
    if (drawing == NULL)
    {
        return NULL;
    }
    for (; *drawing != '\0'; drawing++)
    {
        h = h * 33 + (unsigned char)*drawing;
    }
    return (void *)(h | 1);
}

/* MicroGDS のメインウィンドウか */
static int is_mg_window(void *hWnd)
{
    return hWnd != NULL && hWnd == mg_window();
}

/* 文字列をバッファに書き込み、その長さを返す */
static int copy_text(void *hWnd, char *buf, int max, const char *fmt)
{
    if (!is_mg_window(hWnd) || max < 1)
    {
        return 0;
    }
    int len = snprintf(buf, max, fmt, getenv("MICROGDS_DRAWING"));
    return len < max ? len : max - 1;
}

int EnumWindows(EnumWindowsProc proc, int lParam)
{
    if (mg_window() != NULL)
    {
        proc(mg_window(), lParam);
    }
    return 1;
}

int GetWindowThreadProcessId(void *hWnd, int *pid)
{
    if (!is_mg_window(hWnd))
    {
        return 0;
    }
    *pid = getpid();
    return getpid();
}

int GetWindowText(void *hWnd, char *buf, int max)
{
    return copy_text(hWnd, buf, max, "MicroGDS - %s");
}

int GetClassName(void *hWnd, char *buf, int max)
{
    return copy_text(hWnd, buf, max, "MicroGDS");
}

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}

int AttachThreadInput(int idAttach, int idAttachTo, int fAttach)
{
    return 1;
}

int IsWindow(void *hWnd)
{
    return is_mg_window(hWnd);
}

int SetForegroundWindow(void *hWnd)
{
    return is_mg_window(hWnd);
}

int LockWindowUpdate(void *hWnd)
{
    return 1;
}
