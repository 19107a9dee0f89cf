/*
 * Builds a default horizontal nogging block view model from creation settings and a frame. It
 * first wraps the settings, type filter and frame data in a HorAdditionalElementVM. It then passes
 * that element, the block from the settings and the caller's document, event aggregator and extend
 * flag into a new NoggingBlockVm. The frame supplies the configuration type to both objects, so
 * they start from the same frame data.
 */
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Utilities;
using Autodesk.Revit.DB;
using Prism.Events;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel {
    /// <summary>
    /// Фабрика для создания горизонтальных усиленний таких как: лагов, брусков камня, брусков плоскости крепления по короткой стороне 
    /// </summary>
    public static class HorizontalAdditonalNoggingVmFactory {
        /// <summary>
        /// Создает горизонтальное укренление с базовыми настрйками
        /// </summary>
        /// <returns>Горизонтальное укрепление</returns>
        public static NoggingBlockVm CreateStandard(AdditionalElementCreateData settings, TotalFrame frame, TypesFilter typesFilter, bool extendEndsEnabled, Document doc, FormShowReason formShowReason, IEventAggregator eventAggregator) {
            // Fixed to false and used only as the nogging block's mask argument.
            var mask = false;
            // The frame must be non-null, because its wood-formula flag and configuration type are
            // read here. The form show reason is set through the object initializer, so it takes
            // effect only after the constructor has run.
            var horAdditionalElementVm = new HorAdditionalElementVM(
                                        configurationData: settings,
                                        typesFilter: typesFilter,
                                        formulaFromWoodEnable: frame.CommonWallFrameInfo.ToolsSettings.EnableFormulasForWoodElements,
                                        configurationType: frame.GetConfigurationType(),
                                        frame: frame)
            {
                showReason = formShowReason
            };
            // Distribution items, base point, oblique settings and previous block are all null.
            // The block therefore starts as a fresh Standard, single-stud nogging.
            // settings.NoggingSettings must be non-null to read its Block.
            var noggingBlockVm = new NoggingBlockVm(_distributionItems: null,
                                                    _basePoint: null,
                                                    block: settings.NoggingSettings.Block,
                                                    extendEnabled: extendEndsEnabled,
                                                    elementWidth: StudType.SingleStud,
                                                    configurationType: frame.GetConfigurationType(),
                                                    mask: mask,
                                                    typesFilter: typesFilter,
                                                    doc: doc,
                                                    typeOfNogging: TypeOfNogging.Standard,
                                                    eventAggregator: eventAggregator,
                                                    oblicBaseSettings: null,
                                                    adElement: horAdditionalElementVm,
                                                    oldNoggingBlock: null);
            // The element view model is reachable only through the returned block.
            return noggingBlockVm;
        }
    }
}
