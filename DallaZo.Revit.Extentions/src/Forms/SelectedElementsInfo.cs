/*
 * Holds one Revit element's placement: its id, insertion point and host element, plus optional
 * facing and hand orientation and rotation. Callers fill it through one of the two constructors
 * and may change any value later through the read-write properties. Nothing is checked or derived,
 * so the object carries only what it was given.
 */
using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Forms
{
    public class SelectedElementsInfo
    {
        private ElementId _id;
        private XYZ _insertionPoint;
        private Element _host;
        private XYZ _facingOrientation;
        private XYZ _handOrientation;
        private double _rotation;

        public XYZ HandOrientation
        {
            get
            {
                return this._handOrientation;
            }
            set
            {
                this._handOrientation = value;
            }
        }
        public XYZ FacingOrientation
        {
            get
            {
                return this._facingOrientation;
            }
            set
            {
                this._facingOrientation = value;
            }
        }
        public double Rotation
        {
            get
            {
                return this._rotation;
            }
            set
            {
                this._rotation = value;
            }
        }
        public Element Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }
        /// <summary>
        /// The short form leaves facing and hand orientation null and rotation 0.0. A rotation of
        /// 0.0 from this form looks the same as a real zero, so callers cannot tell from Rotation
        /// alone whether it was supplied.
        /// </summary>
        public SelectedElementsInfo(
          ElementId id,
          XYZ insertionPoint,
          Element host)
        {
            this._id = id;
            this._insertionPoint = insertionPoint;
            this._host = host;
        }
        /// <summary>
        /// Stores each argument as given, null included. The XYZ and Element objects are shared
        /// with the caller, not copied.
        /// </summary>
        public SelectedElementsInfo(
          ElementId id,
          XYZ insertionPoint,
          Element host,
          XYZ facing,
          double rotation,
          XYZ handOrientation)
        {
            this._id = id;
            this._insertionPoint = insertionPoint;
            this._host = host;
            this._facingOrientation = facing;
            this._rotation = rotation;
            this._handOrientation = handOrientation;
        }
        public XYZ InsertionPoint
        {
            get
            {
                return this._insertionPoint;
            }
            set
            {
                this._insertionPoint = value;
            }
        }
        public ElementId Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
    }
}
