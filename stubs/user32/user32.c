/* Stand-in for the Windows user32.dll under Mono: SetParent only. It reparents nothing and returns 0, no previous parent. */
void *SetParent(void *hWndChild, void *hWndNewParent)
{
    return 0;
}
