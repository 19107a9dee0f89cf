/*
 * Records, for steel-tool framing with separate end cuts enabled, which end of a nogging, stud or
 * other element has an inverted CNC connection. The three public On...Cut handlers share one gate
 * and one mapping from cut type to flag. SetCncInverseParameters then writes that flag to the
 * element's Revit parameters for the start, the end or both. When the instance was built as an
 * inverse cut command, it also mirrors the flag into the matching FramingBeam settings, found
 * through the frame. Static helpers turn an end index or a bool into the enums, and a query
 * reports whether a beam end already holds such a setting.
 */
using DallaZo.ElementExtentions.StorageClasses.CNC;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using DallaZo.Revit.FramingExtensions4D.Classes.Services.Search;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut
{
	public class FramingCutsCncInverseCommands
	{
        /// <summary>
        /// Used only to find the FramingBeam behind an element by its UniqueId.
        /// </summary>
        private readonly TotalFrame _frame;
        /// <summary>
        /// When false, only Revit parameters are written and FramingBeam settings are left alone.
        /// </summary>
        private readonly bool _isInverseCutCommand;

        public FramingCutsCncInverseCommands( TotalFrame frame, bool isInverseCutCommand = false)
        {
            _isInverseCutCommand = isInverseCutCommand;
            _frame = frame;
        }

		public void OnNoggingEndsCut(Element nogging, BridgingCutType cutTypeOnNoggingEnd, EndPointType cutEndPoint)
		{
			// Both gates must pass: outside the steel tool, or with separate end cuts turned off,
			// nothing is written.
			if (GLOBAL_STATE.IsSteelTool() == false)
				return;
			
			if (GLOBAL_SETTINGS.AllowSeparateCutsOnEnd == false)
				return;
			
			// Only BridgingElementCutsOtherElements sets the flag to true.
			// OtherElementsCutsBridgingElement and None both write false, so a later call
			// overwrites an earlier true. Any other enum value writes nothing.
			switch (cutTypeOnNoggingEnd)
			{
				//BridgingElement - подрезает нижний элемент
				//OtherElements - нижний(подрезанный) элемент

				//В данном случае BridgingElement - Стойка(короткая)
				//OtherElements - Шпилька(длинная)

				//Заранее работой логики расчетов, нам нужно сделать инверсию при которой обрезался длинный элемент OtherElements.
				case BridgingCutType.BridgingElementCutsOtherElements:
					SetCncInverseParameters(nogging, cutEndPoint, true);
					break;
				case BridgingCutType.OtherElementsCutsBridgingElement:
					SetCncInverseParameters(nogging, cutEndPoint, false);
					break;
				case BridgingCutType.None:
                    SetCncInverseParameters(nogging, cutEndPoint, false);
                    break;
			}
		}

		/// <summary>
		/// Uses the same gates and the same cut-type-to-flag mapping as OnNoggingEndsCut, applied
		/// to a stud.
		/// </summary>
		public void OnStudEndsCut(Element stud, BridgingCutType cutTypeOnStudEnd, EndPointType cutEndPoint)
		{
			if (GLOBAL_STATE.IsSteelTool() == false)
				return;
			
			if (GLOBAL_SETTINGS.AllowSeparateCutsOnEnd == false)
				return;
			
			switch (cutTypeOnStudEnd)
			{
				case BridgingCutType.BridgingElementCutsOtherElements:
					SetCncInverseParameters(stud, cutEndPoint, true);
					break;
				case BridgingCutType.OtherElementsCutsBridgingElement:
					SetCncInverseParameters(stud, cutEndPoint, false);
					break;
				case BridgingCutType.None:
                    SetCncInverseParameters(stud, cutEndPoint, false);
                    break;
			}
		}

		/// <summary>
		/// Its logic is identical to OnStudEndsCut; only the roles of the two sides, described
		/// below, differ.
		/// </summary>
		public void OnOtherTypeOfElementCut(Element stud, BridgingCutType cutTypeOnStudEnd, EndPointType cutEndPoint)
		{
			if (GLOBAL_STATE.IsSteelTool() == false)
				return;
			
			if (GLOBAL_SETTINGS.AllowSeparateCutsOnEnd == false)
				return;
			
			switch (cutTypeOnStudEnd)
			{
                //BridgingElement - нижний элемент
                //OtherElements - верхний разрезающий элемент
                //В данном случае BridgingElement - Шпилька(к примеру длинная)
                //В данном случае OtherElements - Опорная перемычка(короткая)
				
                //Заранее работой логики расчетов, нам нужно сделать инверсию при которой обрезался длинный элемент BridgingElement.
                case BridgingCutType.BridgingElementCutsOtherElements:
					SetCncInverseParameters(stud, cutEndPoint, true);
					break;
				case BridgingCutType.OtherElementsCutsBridgingElement:
					SetCncInverseParameters(stud, cutEndPoint, false);
					break;
				case BridgingCutType.None:
					SetCncInverseParameters(stud, cutEndPoint, false);
					break;
			}
		}

		/// <summary>
		/// Parameters are written before the FramingBeam settings. The second step swallows its own
		/// exceptions, so the parameter write stands even if the setting write fails.
		/// </summary>
		private void SetCncInverseParameters(Element element, EndPointType cutEndPoint, bool isInversed)
		{
			SetInversedParameters(element, cutEndPoint, isInversed);
			SetInnerInversedParameter(element, cutEndPoint, isInversed);
		}

        //CNC Свойства
        public static void SetInversedParameters(Element element, EndPointType cutEndPoint, bool isInversed)
        {
            // Start and End each touch one parameter, and Both writes the same value to both; any
            // other EndPointType changes nothing. The method is static, so it can be called
            // without a frame.
            switch (cutEndPoint)
            {
                case EndPointType.Start:
                    FramingParameterUtils.SetParameterValue(element, CncConnectionInverse.InverseStartConnection, isInversed);
                    break;

                case EndPointType.End:
                    FramingParameterUtils.SetParameterValue(element, CncConnectionInverse.InverseEndConnection, isInversed);
                    break;

                case EndPointType.Both:
                    FramingParameterUtils.SetParameterValue(element, CncConnectionInverse.InverseStartConnection, isInversed);
                    FramingParameterUtils.SetParameterValue(element, CncConnectionInverse.InverseEndConnection, isInversed);
                    break;
            }
        }

        private void SetInnerInversedParameter(Element element, EndPointType cutEndPoint, bool isInversed)
		{
            try
            {
                if (_isInverseCutCommand)
                {
                    // If the element isn't found in any frame segment, no setting is written and
                    // the call ends quietly.
                    var framingBeam = GetFramingBeam(element);
                    if(framingBeam != null)
                    {
                        switch (cutEndPoint)
                        {
                            case EndPointType.Start:
                                framingBeam.SetSetting(CncConnectionInverse.InverseStartConnection, isInversed);
                                break;

                            case EndPointType.End:
                                framingBeam.SetSetting(CncConnectionInverse.InverseEndConnection, isInversed);
                                break;

                            case EndPointType.Both:
                                framingBeam.SetSetting(CncConnectionInverse.InverseStartConnection, isInversed);
                                framingBeam.SetSetting(CncConnectionInverse.InverseEndConnection, isInversed);
                                break;
                        }
                    }
                }
            }
            catch{ }

        }
        
        /// <summary>
        /// Maps an end index: 0 gives Start and every other value, such as 1 or -1, gives End. Both
        /// is never produced here.
        /// </summary>
        public static EndPointType GetEntPointType(int endPoint)
        {
            if (endPoint == 0)
                return EndPointType.Start;

            return EndPointType.End;
        }

        /// <summary>
        /// true gives BridgingElementCutsOtherElements and false gives
        /// OtherElementsCutsBridgingElement; None is never returned.
        /// </summary>
        public static BridgingCutType GetCutType(bool elementEndPointCutsOtherElement)
        {
            if (elementEndPointCutsOtherElement)
                return BridgingCutType.BridgingElementCutsOtherElements;

            return BridgingCutType.OtherElementsCutsBridgingElement;
        }

        /// <summary>
        /// Returns true as soon as GetSetting succeeds for a requested end, without consulting the
        /// out value it reads. For Both, either end is enough. A missing FramingBeam, an unmatched
        /// end type or any exception yields false.
        /// </summary>
        public bool ElementIsInversedWithSeparateCommandDoNotAllowToCut(Element beam, EndPointType cutEndPoint)
        {
            try
            {
                var framingBeam = GetFramingBeam(beam);
                if(framingBeam != null)
                {
                    switch (cutEndPoint)
                    {
                        case EndPointType.Start:
                            if (framingBeam.GetSetting(CncConnectionInverse.InverseStartConnection, out bool isInverseStart))
                                return true;
                            break;

                        case EndPointType.End:
                            if (framingBeam.GetSetting(CncConnectionInverse.InverseEndConnection, out bool isInverseEnd))
                                return true;
                            break;

                        case EndPointType.Both:
                            if (framingBeam.GetSetting(CncConnectionInverse.InverseStartConnection, out bool isInverseStartBoth))
                                return true;
                            if (framingBeam.GetSetting(CncConnectionInverse.InverseEndConnection, out bool isInverseEndBoth))
                                return true;
                            break;
                    }

                }
            }
            catch{ }

            return false;
        }

        /// <summary>
        /// Two-step lookup: first the frame segment that owns the UniqueId, then that segment's
        /// profile-curve beam manager. Returns null when either step finds nothing, when a link in
        /// the chain is null, or on any exception.
        /// </summary>
        private FramingBeam GetFramingBeam(Element element)
        {
            try
            {
                var framingSegment = _frame.FindAnySegmentByBeamUid(element.UniqueId);
                if (framingSegment != null)
                {
                    return framingSegment?.ProfileCurve?.FramingBeamsMngr?.Find(element.UniqueId);
                }
            }
            catch
            {
                // ignored

            }

            return null;
        }

    }
}
