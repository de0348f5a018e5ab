/*
 * Exposes a current session object, typed only as object, to callers.
 */
namespace Elmeria.Examples.FullCalendar.Infrastructure
{
    public interface IMapper
    {
        object CurrentSession { get; }
    }
}
