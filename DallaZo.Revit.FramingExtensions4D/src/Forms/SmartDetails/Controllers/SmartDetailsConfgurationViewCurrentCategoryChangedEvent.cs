/*
 * A Prism pub/sub event with no payload, so publishing it passes no arguments to subscribers.
 */
using Prism.Events;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers {
    public class SmartDetailsConfgurationViewCurrentCategoryChangedEvent : PubSubEvent {
    }
}
