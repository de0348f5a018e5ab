/*
 * Declares a lookup that returns a string setting value by name.
 */
namespace Elmeria.Examples.FullCalendar.Infrastructure
{
    public interface IConfiguration
    {
        string GetSetting(string name);
    }
}
