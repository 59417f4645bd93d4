/*
 * Stand-in for the licence registration library that frmRegistry imports as "Kernel32.dll"
 * (mapped to this library by src/App.config). It refuses every registration code.
 */
#include <stddef.h>

void *DoRegistrationSingle(const char *key)
{
	(void)key;
	return NULL;
}
