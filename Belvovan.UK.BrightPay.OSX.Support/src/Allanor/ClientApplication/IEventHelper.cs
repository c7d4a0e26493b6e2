/*
 * Declares attaching or detaching a named static handler to an object's event, and checking event
 * support.
 */
namespace Allanor.ClientApplication
{
    public interface IEventHelper
    {
        void ConfigureStaticEventHandler(object obj, string objEventName, string handlerMethodName, bool attach);
        bool ObjectSupportsEvent(object obj, string objEventName);
    }
}
