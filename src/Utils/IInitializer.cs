/*
 * A component that needs time to set itself up; the Initializer waits until every one is Done.
 */
namespace Utils
{
    public interface IInitializer
    {
        bool Done { get; }
    }
}
