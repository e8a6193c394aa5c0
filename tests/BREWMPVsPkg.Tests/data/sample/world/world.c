#include "AEEStdDef.h"

int world_Load(IShell *pIShell)
{
   return ISHELL_CreateInstance(pIShell, AEECLSID_DISPLAY, 0);
}
