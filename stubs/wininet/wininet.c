/* Stand-in for Windows' wininet.dll (shared/DESIGN.md): only InternetGetConnectedState, which the programs call.
   Connected when this machine's routing table (/proc/net/route) has a default route. */
#include <stdio.h>
#include <string.h>

int InternetGetConnectedState(int *connectionDescription, int reservedValue)
{
    char line[512], iface[64];
    unsigned long dest;
    int connected = 0;
    FILE *f = fopen("/proc/net/route", "r");
    (void)reservedValue;
    if (f) {
        while (fgets(line, sizeof line, f))
            if (sscanf(line, "%63s %lx", iface, &dest) == 2 && dest == 0) { connected = 1; break; }
        fclose(f);
    }
    if (connectionDescription) *connectionDescription = connected ? 0x02 /* LAN */ : 0;
    return connected;
}
