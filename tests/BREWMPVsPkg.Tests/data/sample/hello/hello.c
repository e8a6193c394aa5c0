#include "AEEStdDef.h"

int hello_Load(IShell *pIShell)
{
   return ISHELL_CreateInstance(pIShell, AEECLSID_DISPLAY, 0);
}
