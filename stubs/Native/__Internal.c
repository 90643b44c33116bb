/* Stands in for the iOS app's native side that IphoneSDK imports from "__Internal". Built into
 * lib__Internal.so beside the assemblies. Each function prints what it received; strings it returns
 * are malloc'ed, as .NET frees them. */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <netdb.h>
#include <arpa/inet.h>
#include <sys/socket.h>
#include <sys/statvfs.h>
#include <sys/utsname.h>

static void say(const char *name, const char *a, const char *b)
{
    printf("%s(%s%s%s)\n", name, a ? a : "", b ? ", " : "", b ? b : "");
    fflush(stdout);
}

void LoginInit(void) { say("LoginInit", NULL, NULL); }
void LoginChoose(const char *loginKey) { say("LoginChoose", loginKey, NULL); }
void AppZhF(const char *payInfo) { say("AppZhF", payInfo, NULL); }
void SharePicLink(const char *link, const char *quote) { say("SharePicLink", link, quote); }
void SubmitRoleData(const char *roleInfo) { say("SubmitRoleData", roleInfo, NULL); }
void iosHandlerTemp(void) { say("iosHandlerTemp", NULL, NULL); }
void SetSDKplatform(void) { say("SetSDKplatform", NULL, NULL); }
void SetSDKargument(void) { say("SetSDKargument", NULL, NULL); }
void SetDeviceinfo(void) { say("SetDeviceinfo", NULL, NULL); }
void TempLogOut(void) { say("TempLogOut", NULL, NULL); }

/* The host's IPv6 form: its IPv6 address, or the IPv4-mapped one; "" when it does not resolve. */
char *GetIPv6(const char *host, const char *port)
{
    struct addrinfo hints, *res;
    char text[INET6_ADDRSTRLEN] = "";
    say("GetIPv6", host, port);
    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_INET6;
    hints.ai_flags = AI_V4MAPPED;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) == 0) {
        inet_ntop(AF_INET6, &((struct sockaddr_in6 *)res->ai_addr)->sin6_addr, text, sizeof text);
        freeaddrinfo(res);
    }
    return strdup(text);
}

char *ShowNewVersionInAppStore(const char *url)
{
    say("ShowNewVersionInAppStore", url, NULL);
    return strdup(url);
}

/* 1: Wi-Fi. */
int GetNetworkType(void) { return 1; }

int64_t GetAvailableRom(void)
{
    struct statvfs fs = {0};
    statvfs(".", &fs);
    return (int64_t)fs.f_bavail * (int64_t)fs.f_frsize;
}

/* The machine's name, as iOS's uname gives the device model. */
char *GetiOSMode(void)
{
    struct utsname name;
    uname(&name);
    return strdup(name.machine);
}
