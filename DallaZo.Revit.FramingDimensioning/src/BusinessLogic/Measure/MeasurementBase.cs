using Autodesk.Revit.DB;
using DallaZo.Geometry.Extensions;
using System.Collections.Generic;
using DallaZo.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;

namespace DallaZo.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// Base class for all measurement types containing reference arrays,
    /// measure line geometry, measurement direction, and duplicate reference tracking.
    /// </summary>
    public class MeasurementBase
    {
        /// <summary>
        /// Actual measurement direction along sloped structural framing (pitched rafters).
        /// Use when measuring along rafters.
        /// </summary>
        public XYZ RealMeasurementDirectionInSlopedStrFraming { get; set; }

        /// <summary>
        /// Perpendicular measurement direction relative to sloped structural framing.
        /// Used for measuring perpendicular to pitched elements like rafters.
        /// </summary>
        public XYZ PerpendicularToRealMeasurementDirectionInSlopedStrFraming { get; set; } 

        /// <summary>
        /// Determines whether to flip dimension positioning.
        /// </summary>
        public bool FlipDimension { get; set; }

        /// <summary>
        /// The geometric measure line of the dimension.
        /// </summary>
        public virtual Line MeasureLine { get; set; }

        /// <summary>
        /// Array of references used for dimensioning.
        /// </summary>
        public virtual ReferenceArray References { get; set; }

        /// <summary>
        /// Dictionary of duplicate references keyed by a string identifier.
        /// </summary>
        public virtual Dictionary<string, Reference> DuplicateReferences { get; set; }

        /// <summary>
        /// Measurement direction for dimension line placement.
        /// </summary>
        public virtual XYZ Direction { get; set; }

        /// <summary>
        /// Category of measurement.
        /// </summary>
        public MeasurementCategory MeasurementCategoryType { get; set; }

        /// <summary>
        /// Tag associated with this measurement for identification purposes.
        /// </summary>
        public string Tag { get; set; }

        public MeasurementBase()
        {
            // Initialize assigns virtual properties, so an override in a derived class runs here,
            // before that class's own constructor body.
            Initialize();
        }

        /// <summary>
        /// Initializes the measurement base properties to safe default values.
        /// </summary>
        private void Initialize()
        {
            // The collections start empty rather than null, so callers can append references and
            // record duplicates without null checks. Dictionary.Add throws on a repeated key.
            References = new ReferenceArray();
            DuplicateReferences = new Dictionary<string, Reference>();
            // Zero marks that no direction has been set yet. It has no length, so a real direction
            // must be assigned before it is used to measure. MeasureLine and the sloped-framing
            // directions are left null here.
            Direction = XYZ.Zero;
        }

        /// <summary>
        /// Shifts the measure line to the specified point location.
        /// </summary>
        /// <param name="point">Target point for line movement.</param>
        public virtual void MoveTo(XYZ point)
        {
            // The moved line is assigned back in place of the current one.
            MeasureLine = MeasureLine.MoveTo(point);
        }

        /// <summary>
        /// Checks if the measurement is set to measure along sloped structural framing (rafters).
        /// </summary>
        /// <returns>True if measurement is along pitched rafters, false otherwise.</returns>
        public bool IsSlopedStrFraming()
        {
            // Only the Sloped category counts as sloped framing.
            return MeasurementCategoryType == MeasurementCategory.Sloped;
        }
    }
}
