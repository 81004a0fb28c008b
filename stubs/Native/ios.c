/* Plain stand-in for the iOS device side that ApplePay and LocalPush reach through
   DllImport("__Internal"): the store answers unpaid and has nothing to restore, and local
   notifications are only reported. Built into libiosnative.so by stubs/Stubs.csproj with gcc. */
#include <stdio.h>

typedef void (*PayResult)(const char *goodID, int flag);
typedef void (*LogLine)(const char *line);

static PayResult storeCallback;
static LogLine logLine;

/* The start hands its log here, so these lines reach its output in order. */
void setLog(LogLine log)
{
    logLine = log;
}

static void say(const char *line)
{
    if (logLine)
    {
        logLine(line);
    }
    else
    {
        puts(line);
        fflush(stdout);
    }
}

void initPay(PayResult callBack)
{
    storeCallback = callBack;
    say("ios: store ready");
}

void pay(const char *goodID, PayResult callBack)
{
    char line[512];
    snprintf(line, sizeof line, "ios: purchase %s not paid", goodID);
    say(line);
    callBack(goodID, 0);
}

void restorePay(PayResult callBack)
{
    say("ios: nothing to restore");
}

void registerLocalNotification(int notifyTime, const char *message)
{
    char line[512];
    snprintf(line, sizeof line, "ios: notification in %d s: %s", notifyTime, message);
    say(line);
}

void cancelLocalNotification(void)
{
    say("ios: notifications cancelled");
}
