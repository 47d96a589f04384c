/* Stand-in for Windows' user32.dll: the one entry point the designer calls (GUIE_ListView).
   Built by src/guie.csproj into libuser32.so beside guie.exe, where Mono looks for "user32.dll".
   There is no caret to destroy here, so it reports success as the Windows call does. */
int DestroyCaret(void)
{
	return 1;
}
