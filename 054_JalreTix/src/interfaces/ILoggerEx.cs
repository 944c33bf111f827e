/*
 * A shorter logging contract with one object-taking method per severity and no exception
 * overloads.
 */
namespace JalreTix.interfaces
{
    public interface ILoggerEx
    {
        void Fatal(object obj);
        void Error(object obj);
        void Debug(object obj);
        void Warning(object obj);
        void Info(object obj);
    }
}
