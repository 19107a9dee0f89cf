/*
 * A payload-free Prism pub/sub event whose subscribers get only the signal, no data.
 */
using Prism.Events;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers {
    public class SmartDetailsConfigurationGroupChangedEvent : PubSubEvent {
    }   
}
