// Stand-in for the Revit API (failures): failure definitions with their severity and resolutions,
// failures posted to a document, and the accessors a failures preprocessor works with on commit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }

        public Guid Guid { get; }

        public bool Equals(FailureDefinitionId other) => !(other is null) && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);
        public override int GetHashCode() => Guid.GetHashCode();

        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) => !(a == b);
    }

    /// <summary>
    /// Only Warning and Error exist here. Revit's enum also has None and DocumentCorruption.
    /// </summary>
    public enum FailureSeverity
    {
        Warning = 1,
        Error = 2
    }

    /// <summary>
    /// Only two of Revit's many resolution types are defined in this stub.
    /// </summary>
    public enum FailureResolutionType
    {
        DeleteElements = 2,
        FixElements = 5
    }

    /// <summary>
    /// Revit also has ProceedWithRollback and WaitForUserInput. A preprocessor here can return only
    /// Continue or ProceedWithCommit.
    /// </summary>
    public enum FailureProcessingResult
    {
        Continue = 0,
        ProceedWithCommit = 2
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>
    /// The failures the application knows, as registered; the first resolution added is the
    /// default one.
    /// </summary>
    public class FailureDefinition
    {
        private static readonly Dictionary<FailureDefinitionId, FailureDefinition> Registry = new Dictionary<FailureDefinitionId, FailureDefinition>();
        private readonly FailureSeverity _severity;

        private FailureDefinition(FailureSeverity severity) { _severity = severity; }

        internal List<FailureResolutionType> Resolutions { get; } = new List<FailureResolutionType>();

        /// <summary>
        /// The message is dropped, and a definition already registered under the id is replaced.
        /// Revit throws when an id is registered a second time.
        /// </summary>
        public static FailureDefinition CreateFailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString) =>
            Registry[id] = new FailureDefinition(severity);

        public FailureSeverity GetSeverity() => _severity;

        /// <summary>
        /// Only the type is kept, and a type added twice is listed twice. The caption and the
        /// resolution class are dropped, although Revit keeps the caption for display.
        /// </summary>
        public void AddResolutionType(FailureResolutionType type, string caption, Type classOfResolution) => Resolutions.Add(type);

        internal static FailureDefinition Find(FailureDefinitionId id) =>
            Registry.TryGetValue(id, out FailureDefinition definition) ? definition : null;
    }

    public class FailureMessage
    {
        private readonly FailureDefinitionId _id;
        private readonly List<ElementId> _failingElements = new List<ElementId>();

        public FailureMessage(FailureDefinitionId id) { _id = id; }

        public FailureDefinitionId GetFailureDefinitionId() => _id;
        public ICollection<ElementId> GetFailingElements() => _failingElements.ToList();

        public FailureMessage SetFailingElement(ElementId id)
        {
            _failingElements.Add(id);
            return this;
        }
    }

    public class FailureMessageAccessor
    {
        private readonly FailureDefinition _definition;

        internal FailureMessageAccessor(FailureMessage message)
        {
            Message = message;
            _definition = FailureDefinition.Find(message.GetFailureDefinitionId());
        }

        internal FailureMessage Message { get; }
        internal FailureResolutionType DefaultResolution => _definition.Resolutions.FirstOrDefault();

        public FailureDefinitionId GetFailureDefinitionId() => Message.GetFailureDefinitionId();
        public FailureSeverity GetSeverity() => _definition.GetSeverity();
        public bool HasResolutionOfType(FailureResolutionType type) => _definition.Resolutions.Contains(type);
        public int GetNumberOfResolutions() => _definition.Resolutions.Count;
        public ICollection<ElementId> GetFailingElementIds() => Message.GetFailingElements();
    }

    public class FailuresAccessor
    {
        private readonly Document _document;
        private readonly string _transactionName;

        internal FailuresAccessor(Document document, string transactionName)
        {
            _document = document;
            _transactionName = transactionName;
        }

        public string GetTransactionName() => _transactionName;

        public IList<FailureMessageAccessor> GetFailureMessages() =>
            _document.PostedFailures.Select(m => new FailureMessageAccessor(m)).ToList();

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning)
            {
                throw new ArgumentException("Only warnings can be deleted.");
            }
            _document.PostedFailures.Remove(failure.Message);
        }

        /// <summary>
        /// Applies the failure's default resolution; DeleteElements deletes the failing elements.
        /// </summary>
        public void ResolveFailure(FailureMessageAccessor failure)
        {
            // The check counts the stored resolution types, so it passes only for a failure whose
            // definition was registered with at least one AddResolutionType call.
            if (failure.GetNumberOfResolutions() == 0)
            {
                throw new System.InvalidOperationException("The failure has no resolution.");
            }
            // The failure's first-added resolution takes effect at once. Failing elements are
            // deleted for DeleteElements, and for FixElements nothing changes but the removal of
            // the message. Revit applies the failure's current resolution type, which a handler
            // can change from the default.
            if (failure.DefaultResolution == FailureResolutionType.DeleteElements)
            {
                foreach (ElementId id in failure.GetFailingElementIds())
                {
                    _document.Delete(id);
                }
            }
            _document.PostedFailures.Remove(failure.Message);
        }
    }

    public class FailureHandlingOptions
    {
        private IFailuresPreprocessor _preprocessor;

        public IFailuresPreprocessor GetFailuresPreprocessor() => _preprocessor;

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            _preprocessor = preprocessor;
            return this;
        }
    }

    /// <summary>
    /// The failures Revit defines that the code names. Revit's ids are its own; here each id is a
    /// Guid made from the failure's name.
    /// </summary>
    public static class BuiltInFailures
    {
        private static FailureDefinitionId Id([CallerMemberName] string name = "")
        {
            using (MD5 md5 = MD5.Create())
            {
                return new FailureDefinitionId(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))));
            }
        }

        public static class InaccurateFailures
        {
            public static FailureDefinitionId InaccurateBeamOrBrace => Id();
            public static FailureDefinitionId InaccurateLine => Id();
        }

        public static class ColumnInsideWallFailures
        {
            public static FailureDefinitionId CopingWarningExtension => Id();
            public static FailureDefinitionId ColumnInsideWall => Id();
        }

        public static class JoinElementsFailures
        {
            public static FailureDefinitionId CannotJoinElements => Id();
            public static FailureDefinitionId CannotJoinElementsError => Id();
            public static FailureDefinitionId CannotJoinElementsStructural => Id();
            public static FailureDefinitionId CannotJoinElementsStructuralError => Id();
            public static FailureDefinitionId CannotJoinElementsWarn => Id();
            public static FailureDefinitionId CannotKeepJoined => Id();
        }

        public static class DimensionFailures
        {
            public static FailureDefinitionId LinearConstraintNotParallel => Id();
            public static FailureDefinitionId DimensionOverrideNearByIsLost => Id();
        }

        public static class AssemblyFailures
        {
            public static FailureDefinitionId DeleteAssemblyInstWithViewsWarn => Id();
            public static FailureDefinitionId NoElementsLeftInExistingAssembly => Id();
            public static FailureDefinitionId AssemblyDeleteTypeWarn => Id();
            public static FailureDefinitionId AssemblyDisassembleInstanceWarn => Id();
            public static FailureDefinitionId AddedElementsNotSamePhaseAsAssembly => Id();
            public static FailureDefinitionId AssemblyDidNotMatchRequestedTypeWarn => Id();
            public static FailureDefinitionId AssemblyInheritTypeWarn => Id();
            public static FailureDefinitionId AssemblyInvalidMember => Id();
            public static FailureDefinitionId AssemblyNewTypeWarn => Id();
            public static FailureDefinitionId AssemblyRenameTypeWarn => Id();
            public static FailureDefinitionId CouldNotAcquireAssemblyViews => Id();
            public static FailureDefinitionId CouldNotChangeTypeOfAssembly => Id();
            public static FailureDefinitionId DeleteShopDrawingsWarn => Id();
            public static FailureDefinitionId ElementsNotAllowedAreNotAddedToAssembly => Id();
            public static FailureDefinitionId IneligibleElementsInAssembly => Id();
            public static FailureDefinitionId MixedPhasesInAssembly => Id();
            public static FailureDefinitionId NoElementsAddedtoNewAssembly => Id();
            public static FailureDefinitionId NoEligibleElementsInAssembly => Id();
            public static FailureDefinitionId SomeElementsPreventAssemblyTypeChange => Id();
        }

        public static class CutFailures
        {
            public static FailureDefinitionId CannotCutGeometryWarn => Id();
            public static FailureDefinitionId CannotCutGeometry => Id();
            public static FailureDefinitionId CantCutHostWithInstance => Id();
            public static FailureDefinitionId CannotCutInstanceOut => Id();
            public static FailureDefinitionId CannotCutInstanceOutError => Id();
            public static FailureDefinitionId CannotCutInstanceOutGen => Id();
            public static FailureDefinitionId CannotCutInstanceOutGenError => Id();
            public static FailureDefinitionId CannotCutInstanceOutGenWarn => Id();
            public static FailureDefinitionId CannotCutInstanceOutWarn => Id();
            public static FailureDefinitionId CutoutNotCuttingAnything => Id();
            public static FailureDefinitionId HostCutoutForInsertionFailure => Id();
        }

        public static class GroupFailures
        {
            public static FailureDefinitionId AtomViolationWhenMultiPlacedInstances => Id();
        }

        public static class OverlapFailures
        {
            public static FailureDefinitionId DuplicateInstances => Id();
        }

        public static class FamilyFailures
        {
            public static FailureDefinitionId CannotMakeTypeCB => Id();
        }
    }
}
