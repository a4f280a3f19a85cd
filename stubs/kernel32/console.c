/*
 * Stand-in for the console control API of kernel32.dll (SetConsoleCtrlHandler), which these
 * machines lack. The loader reaches it through the dllmap of its App.config. SIGINT is delivered
 * as CTRL_C_EVENT, SIGQUIT as CTRL_BREAK_EVENT and SIGHUP as CTRL_CLOSE_EVENT to the registered
 * handlers, newest first, each call on a fresh thread as Windows does; when no handler returns
 * true the signal takes its default action.
 */
#include <pthread.h>
#include <signal.h>
#include <string.h>

typedef int (*HandlerRoutine)(unsigned int ctrlType);

#define MAX_HANDLERS 16

static HandlerRoutine handlers[MAX_HANDLERS];
static int handlerCount;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void *deliver(void *arg)
{
	int sig = (int)(long)arg;
	unsigned int ctrlType = sig == SIGINT ? 0 : sig == SIGQUIT ? 1 : 2;
	int i, handled = 0;

	pthread_mutex_lock(&lock);
	for (i = handlerCount - 1; i >= 0 && !handled; i--)
		handled = handlers[i](ctrlType);
	pthread_mutex_unlock(&lock);
	if (!handled) {
		signal(sig, SIG_DFL);
		raise(sig);
	}
	return NULL;
}

static void onSignal(int sig)
{
	pthread_t thread;

	if (pthread_create(&thread, NULL, deliver, (void *)(long)sig) == 0)
		pthread_detach(thread);
}

int SetConsoleCtrlHandler(HandlerRoutine handler, int add)
{
	struct sigaction action;
	int i, result = 0;

	pthread_mutex_lock(&lock);
	if (add && handlerCount < MAX_HANDLERS) {
		handlers[handlerCount++] = handler;
		result = 1;
	}
	for (i = 0; !add && i < handlerCount; i++)
		if (handlers[i] == handler) {
			memmove(&handlers[i], &handlers[i + 1], (handlerCount - i - 1) * sizeof(HandlerRoutine));
			handlerCount--;
			result = 1;
		}
	pthread_mutex_unlock(&lock);

	memset(&action, 0, sizeof(action));
	action.sa_handler = onSignal;
	sigemptyset(&action.sa_mask);
	sigaction(SIGINT, &action, NULL);
	sigaction(SIGQUIT, &action, NULL);
	sigaction(SIGHUP, &action, NULL);
	return result;
}
