/*
 * Re-applies custom connection cuts to the framing around every opening in a frame. Cut first
 * uncuts all opening beams against each other, then walks the openings. A joined opening is handed
 * to CutJoined; any other opening gets one cutter per member group, built by
 * CustomConnectionCutterDoubleCutSettingsFactory from that opening's settings and run at once. The
 * beams to cut against are the beams of the non-joined openings, except that a joined opening's
 * headers, top supports and sills are cut against that opening's own beams. Exceptions are
 * swallowed throughout, at different scopes.
 */
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Settings.CustomConnections;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Settings.CustomConnections.Openings;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Trimmer;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.AdditionalCuts.KingsAndTrimmers;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.BaseNoggingAndStudCut;
using DallaZo.Revit.FramingExtensions4D.Classes.Services.Search;
using DallaZo.Revit.FramingExtensions4D.Config;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using DallaZo.ElementUtils.CutUtils;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut
{
    public class OpeningDoubleCutSettingsCutter
    {
        private readonly TotalFrame _frame;
        private readonly Document _doc;

        public OpeningDoubleCutSettingsCutter( TotalFrame frame, Document doc )
        {
            _frame = frame;
            _doc = doc;
        }

        public void Cut()
        {
            try
            {
                // With no openings the method does nothing, not even the document regeneration.
                if( _frame.FrameOpenings.Any() )
                {
                    DocumentRefreshUtils.RegenerateDocument( _doc );
                    var allFrameBeamsExceptOpening = _frame.GetAllFrameBeams( _doc, true, false );

                    // Holds beams of non-joined openings only. Every cutter below is told to cut
                    // against this list rather than the frame beams, including those in CutJoined.
                    var allOpeningBeams = _frame.FrameOpenings
                        .Where(x => x.IsJoinedOpening() == false)
                        .SelectMany( op => op.GetAllBeams( _doc, false, false ) ).ToList();
                    
                    //Заголовки и подоконные перемычки отдельные элементы. Но при расчете разрезов в них не должно быть каркаса проемов.  
                    var allHeaders = _frame.FrameOpenings
                        .Where(x => x.IsJoinedOpening() == false)
                        .SelectMany( op => op.GetTopSupportHeaderBeams( _doc, true ) ).ToList();

                    var allFrameBeamsExceptHeaderOpening = allFrameBeamsExceptOpening.ToList();
                    allFrameBeamsExceptOpening = allFrameBeamsExceptOpening
                        .Where( b => allOpeningBeams.All( opB => opB.UniqueId != b.UniqueId ) ).ToList();

                    // Unlike allOpeningBeams, this list includes joined openings, so every
                    // opening's beams start the pass uncut against one another before any cutter
                    // runs.
                    var allFrameOpeningBeams = _frame.FrameOpenings.SelectMany( op => op.GetAllBeams( _doc, false, false ) ).ToList();

                    CutUtils.UnCutBeamsWithEachOtherList( allFrameOpeningBeams, allFrameOpeningBeams );

                    // One try covers the whole loop: an exception in any cutter silently stops the
                    // remaining cutters and all later openings.
                    foreach( var fOpening in _frame.FrameOpenings )
                    {
                        // The same list object is used for every opening, not a copy.
                        var allFrameBeamsToCut = allOpeningBeams;
                        if( fOpening.IsJoinedOpening() )
                        {
                            CutJoined( fOpening, allFrameBeamsToCut );
                            continue;
                        }

                        //Левый королевский стад
                        var leftKingCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustomKingType.CustomKingTypeLeft, fOpening.KingStudsManager.GetLeftSegment().GetAllBeams(_doc),
	                        allFrameBeamsToCut );
                        // Groups run in a fixed order: left king, right king, left trimmer, right
                        // trimmer, header, top support, sill, then top support once more.
                        leftKingCutter.Cut();

                        //Правый королевский стад
                        var rightKingCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustomKingType.CustomKingTypeRight, fOpening.KingStudsManager.GetRightSegment().GetAllBeams(_doc),
	                        allFrameBeamsToCut );
                        rightKingCutter.Cut();

                        //Левый стад-триммер
                        var leftTrimmerCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustomTrimmerType.CustomTypeLeft,
	                        fOpening.TrimmerStudsManager.GetLeftSegment().GetAllBeams(_doc),
	                        allFrameBeamsToCut );
                        leftTrimmerCutter.Cut();

                        //Правый стад-триммер
                        var rightTrimmerCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustomTrimmerType.CustomTypeRight,
	                        fOpening.TrimmerStudsManager.GetRightSegment().GetAllBeams(_doc),
	                        allFrameBeamsToCut );
                        rightTrimmerCutter.Cut();

                        //Перемычка
                        var headerCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustommHeaderType,
	                        fOpening.GetHeaderBeams( _doc, true ), allFrameBeamsToCut );
                        headerCutter.Cut();

                        //Верхние опорные перемычки
                        var headerTopSupportCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustommTopSupportHeaderType,
	                        fOpening.GetTopSupportHeaderBeams( _doc, true ), allFrameBeamsToCut );
                        headerTopSupportCutter.Cut();

                        //Подоконные перемычки
                        var sillCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
	                        fOpening.OpeningSettings.CustomSillType,
	                        fOpening.GetSillBeams( _doc, true ), allFrameBeamsToCut );
                        sillCutter.Cut();

	                    //Верхние опорные перемычки
	                    var headerTopSupportCutter2 = CustomConnectionCutterDoubleCutSettingsFactory.Create(
		                    fOpening.OpeningSettings.CustommTopSupportHeaderType,
		                    fOpening.GetTopSupportHeaderBeams(_doc, true), allFrameBeamsToCut);
	                    // The top-support cutter runs a second time, after the sill cutter,
	                    // through a new cutter built from the same settings and beams.
	                    headerTopSupportCutter2.Cut();

					}
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Handles one joined opening. Its own beams are uncut against each other; trimmers,
        /// in-between trimmers and kings are then cut against the passed list, and the shared-pool
        /// headers, top supports and sills against the opening's own beams. Each cutter sits in its
        /// own try, so one failing group doesn't stop the rest. From Cut, the list passed as
        /// allFrameBeamsExceptOpening holds the beams of the non-joined openings.
        /// </summary>
        public void CutJoined(FrameOpening fOpening, List<FamilyInstance> allFrameBeamsExceptOpening)
        {
	        try
	        {
		        var allOpeningBeams = fOpening.GetAllBeams(_doc, false, false);
		        // Cut calls this only for joined openings, but the check is repeated, so a direct
		        // call with a plain opening does nothing.
		        if (fOpening.IsJoinedOpening())
		        {
					CutUtils.UnCutBeamsWithEachOtherList(allOpeningBeams, allOpeningBeams);

                    //Левый стад-триммер (продольный)
					try
					{
						var trimmerLeftLongitudinal = CustomConnectionCutterDoubleCutSettingsFactory.Create(
							fOpening.JoinedOpening.LeftTrimmerManager.CustomTrimmerType.CustomTypeLeft,
							fOpening.JoinedOpening.LeftTrimmerManager.GetAllBeams(_doc),
							allFrameBeamsExceptOpening);

                        trimmerLeftLongitudinal.Cut();
                    }
                    catch
                    {
						// ignored
					}

					//Правый стад-триммер (продольный)
					try
					{
						var trimmerRightLongitudinal = CustomConnectionCutterDoubleCutSettingsFactory.Create(
							fOpening.JoinedOpening.RightTrimmerManager.CustomTrimmerType.CustomTypeRight,
							fOpening.JoinedOpening.RightTrimmerManager.GetAllBeams(_doc),
							allFrameBeamsExceptOpening);

                        trimmerRightLongitudinal.Cut();
                    }
                    catch
                    {
						// ignored
					}

					try
					{
						// One try wraps the loop: an exception while enumerating the managers or
						// reading a position ends the loop. A failing cutter is caught inside
						// CutInBetweenTrimmer instead, and the loop goes on.
						foreach (var inBetTrimmer in fOpening.JoinedOpening.OtherTrimmerManagers)
						{
                            CutInBetweenTrimmer(inBetTrimmer.Left, allFrameBeamsExceptOpening);
                            CutInBetweenTrimmer(inBetTrimmer.Middle, allFrameBeamsExceptOpening);
                            CutInBetweenTrimmer(inBetTrimmer.Right, allFrameBeamsExceptOpening);
                            CutInBetweenTrimmer(inBetTrimmer.RotatedCenter, allFrameBeamsExceptOpening);
                        }
                    }
                    catch{ }

                    //Левый королевский стад
                    try
					{
						var kingLeft = CustomConnectionCutterDoubleCutSettingsFactory.Create(
							fOpening.JoinedOpening.LeftKingManager.CustomKingType.CustomKingTypeLeft,
							fOpening.JoinedOpening.LeftKingManager.GetAllBeams(_doc), allFrameBeamsExceptOpening);

                        kingLeft.Cut();
                    }
                    catch { }

					//Правый королевский стад
					try
					{
						var kingRight = CustomConnectionCutterDoubleCutSettingsFactory.Create(
							fOpening.JoinedOpening.RightKingManager.CustomKingType.CustomKingTypeRight,
							fOpening.JoinedOpening.RightKingManager.GetAllBeams(_doc), allFrameBeamsExceptOpening);

                        kingRight.Cut();
                    }
                    catch { }

					//Перемычки
					foreach (var header in fOpening.JoinedOpening.HeaderPool.SharedSegments)
					{
						try
						{
							var headerCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
								header.HeaderSettings.CustomConnection,
								header.Header.GetAllBeams(_doc, true), allOpeningBeams);

                            headerCutter.Cut();
                        }
                        catch{ }
					}

					//Верхние опорные перемычки
					foreach (var header in fOpening.JoinedOpening.TopSupportPool.SharedSegments)
					{
						try
						{
							var headerSupportCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
								header.HeaderSettings.CustomConnection,
								header.Header.GetAllBeams(_doc, true), allOpeningBeams);

                            headerSupportCutter.Cut();
                        }
                        catch{ }
					}

					//Подоконные перемычки
					foreach (var sill in fOpening.JoinedOpening.SillPool.SharedSegments)
					{
						try
						{
							var sillCutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
								sill.SillSettings.CustomConnection,
								sill.Sill.GetAllBeams(_doc, true), allOpeningBeams);

                            sillCutter.Cut();
                        }
                        catch{ }
					}
		        }
	        }
	        catch
	        {
				// ignored
			}
        }

        /// <summary>
        /// Builds the cutter from the manager's CustomTypeLeft connection whichever position is
        /// passed, Left, Middle, Right or RotatedCenter alike, then cuts against openingBeams. Any
        /// exception is swallowed, so the caller's loop continues.
        /// </summary>
        private void CutInBetweenTrimmer(SingleTrimmerStudManager trimmerStudsManager, IEnumerable<FamilyInstance> openingBeams)
        {
            try
            {
                var cutter = CustomConnectionCutterDoubleCutSettingsFactory.Create(
                    trimmerStudsManager.CustomTrimmerType.CustomTypeLeft,
                    trimmerStudsManager.GetAllBeams(_doc), openingBeams);

                cutter.Cut();
            }
            catch
            {
                // ignored
            }
        }
        
    }
}
