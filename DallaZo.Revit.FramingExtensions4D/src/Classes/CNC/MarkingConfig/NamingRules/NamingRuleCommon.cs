/*
 * Holds layout-marking options for framing members: on/off flags for marking and printing member
 * positions, and side choices for where marks and projected positions go. Every value is a plain
 * stored field or auto-property with no validation and no link to any other, so callers read and
 * set each one independently. XmlSerializer can persist each public read-write property of this
 * class except ProjectionSides.
 */
#nullable enable
using DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
	[Obsolete("For new items with marking rules use NamingRuleByParameterCommon")]
	public class NamingRuleCommon : NamingRule, INotifyPropertyChanged
	{
		public bool MarkMembers { get; set; } = true;


		/// <summary>
		/// Unlike most flags here, this one has no initializer, so it starts false while
		/// EnableMarkPositionMembers starts true.
		/// </summary>
		public bool MarkPositionMembers
		{
			get;
			set;
		}

		private bool _enableMarkPositionMembers = true;
		public bool EnableMarkPositionMembers
		{
			get
			{
				return _enableMarkPositionMembers;
			}
			set
			{
				_enableMarkPositionMembers = value;
			}
		}

		public bool PrintMembersPositions { get; set; } = true;

		public bool PrintMembersPositionsProjectedToSide { get; set; } = false;

		public bool PrintDetailPositionLines { get; set; } = false;

		/// <summary>
		/// All five side fields start at Outer, so a new rule marks and projects to the outer side
		/// until a setter changes it.
		/// </summary>
		private LayoutMarkingSideEnum _membersPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;
		private LayoutMarkingSideEnum _membersLeftPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;
		private LayoutMarkingSideEnum _membersRightPositionsProjectedToSide = LayoutMarkingSideEnum.Outer;
		private LayoutMarkingSideEnum _markingSide = LayoutMarkingSideEnum.Outer;
		private LayoutMarkingSideEnum _markPositionSide = LayoutMarkingSideEnum.Outer;
		/// <summary>
		/// Defaults to both sides. The setter stores the given list reference itself, so a null or
		/// shared list is kept as is.
		/// </summary>
		private List<LayoutMarkingSideEnum> _projectionSides = new List<LayoutMarkingSideEnum>() { LayoutMarkingSideEnum.Outer, LayoutMarkingSideEnum.Inner };

		public LayoutMarkingSideEnum MembersPositionsProjectedToSide
		{
			get
			{
				return _membersPositionsProjectedToSide;
			}
			set
			{
				_membersPositionsProjectedToSide = value;
			}
		}

		public LayoutMarkingSideEnum MembersLeftPositionsProjectedToSide
		{
			get
			{
				return _membersLeftPositionsProjectedToSide;
			}
			set
			{
				_membersLeftPositionsProjectedToSide = value;
			}
		}

		public LayoutMarkingSideEnum MembersRightPositionsProjectedToSide
		{
			get
			{
				return _membersRightPositionsProjectedToSide;
			}
			set
			{
				_membersRightPositionsProjectedToSide = value;
			}
		}


		public bool IncludeRotatedPrintElementPositions { get; set; } = true;

		public bool IncludeWithCutEndsPrintElementPositions { get; set; } = true;

		public bool ProjectMembersLeftSidePositionsToSide { get; set; } = false;

		public bool ProjectMembersRightSidePositionsToSide { get; set; } = false;


		public LayoutMarkingSideEnum MarkingSide
		{
			get
			{
				return _markingSide;
			}
			set
			{
				_markingSide = value;
			}
		}


		public LayoutMarkingSideEnum MarkPositionSide
		{
			get
			{
				return _markPositionSide;
			}
			set
			{
				_markPositionSide = value;
			}
		}

		public bool PrintSidePositionArrows { get; set; } = true;

		public bool MoveOverlappingPositionMarks { get; set; } = false;

		/// <summary>
		/// Excluded from XML, so after deserialization this list holds the initializer default of
		/// Outer and Inner, not any saved values.
		/// </summary>
		[XmlIgnore]
		public List<LayoutMarkingSideEnum> ProjectionSides
		{
			get
			{
				return _projectionSides;
			}
			set
			{
				_projectionSides = value;
			}
		}

		/// <summary>
		/// Serves as the parameterless constructor that XmlSerializer requires; all defaults come
		/// from the field and property initializers.
		/// </summary>
		public NamingRuleCommon()
		{
		}
	}
}
