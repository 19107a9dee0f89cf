/*
 * Measures an assembly's extent along its local axes from the geometry points of its members. It
 * writes depth, width, length, height, volume and area parameters to the assembly and to its frame
 * hosts. Members are first filtered by the caller's predicate; doors, gravity-point elements and
 * the frame hosts themselves are then left out of the measurement. In floor/roof mode the axes map
 * to the dimensions differently. An area calculator, when given, replaces the simple product area.
 * If no frame host is found among the members, hosts are looked up through the assembly, first as
 * Frame and then as FramedPart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.Analysis.Area;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Geometry;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.Extentions.GravityPoint;
using DallaZo.ElementUtils.GeometryUtils;
using DallaZo.GeometryAnalyzer.ValueObjects;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters
{
    public class AssemblyDimensionParametersCalculator
    {
        public AssemblyDimensionParametersCalculator()
        {
        }

        public void CalculateAssemblyDimensionParameters(AssemblyInstance assemblyInstance,
            IAssemblyAreaCalculator assemblyAreaCalculator, Predicate<Element> validToDimensionPredicate)
        {
            if (assemblyInstance is null)
                return;

            var memberElements = GetValidMembers(assemblyInstance, validToDimensionPredicate);

            // Frame hosts are collected before the removals so that they can be excluded from the
            // points and still receive the parameters later.
            var frameHosts = FrameAssemblyUtils.GetFrameHostFromMembers(memberElements).Cast<Element>().ToList();

            memberElements.RemoveAll(x => x.IsElementOfCategory(BuiltInCategory.OST_Doors));
            memberElements.RemoveAll(x => x.IsElementPelreLiaGravityPoint());

            if (frameHosts.Any())
                memberElements.RemoveAll(x => frameHosts.Any(y => y.Id == x.Id));

            // All dimensions below come from these points. Geometry of excluded elements therefore
            // never widens the measured box.
            var memberPoints = memberElements.GetAllPointsInGeometry();

            var frameVectorBase = FrameVectorBase.FromTransform(assemblyInstance.GetTransform(), false);

            var assemblyDepth = memberPoints.GetDimensionInVector(frameVectorBase.Normal);
            var assemblyHeight = memberPoints.GetDimensionInVector(frameVectorBase.BottomToTop);
            var assemblyLength = memberPoints.GetDimensionInVector(frameVectorBase.LeftToRight);

            // Floor/roof mode remeasures depth along left-to-right and length along the normal;
            // height stays on bottom-to-top.
            if (GLOBAL_STATE.IsFloorRoof())
            {
                assemblyDepth = memberPoints.GetDimensionInVector(frameVectorBase.LeftToRight);
                assemblyHeight = memberPoints.GetDimensionInVector(frameVectorBase.BottomToTop);
                assemblyLength = memberPoints.GetDimensionInVector(frameVectorBase.Normal);
            }

            SetDimensions(assemblyInstance, assemblyDepth, assemblyLength, assemblyHeight);

            // For a wall 3 high and 5 long the area is 15. In floor/roof mode, length 5 and depth
            // 4 give 20.
            var area = assemblyHeight * assemblyLength;

            if (GLOBAL_STATE.IsFloorRoof())
                area = assemblyLength * assemblyDepth;

            // A supplied calculator replaces the geometric area entirely.
            if (assemblyAreaCalculator is not null)
                area = assemblyAreaCalculator.Calculate(assemblyInstance);

            SetArea(assemblyInstance, area);

            // Fallback lookup: hosts of type Frame are tried first, and FramedPart is used only
            // when none are found.
            if (!frameHosts.Any())
            {
                frameHosts =
                    assemblyInstance.GetFrameHostFromAssemblie(DallaZo.Revit.FramingExtensions4D.Classes.FrameAssemblyType
                            .Frame)
                        .Select(x => x.DirectFrameHost)
                        .ToList();

                if (!frameHosts.Any())
                {
                    frameHosts =
                        assemblyInstance.GetFrameHostFromAssemblie(DallaZo.Revit.FramingExtensions4D.Classes
                                .FrameAssemblyType.FramedPart)
                            .Select(x => x.DirectFrameHost)
                            .ToList();
                }
            }

            // Each frame host gets the same values as the assembly.
            if (frameHosts.Any())
            {
                frameHosts.ForEach(frameHost =>
                {
                    SetDimensions(frameHost, assemblyDepth, assemblyLength, assemblyHeight);
                    SetArea(frameHost, area);
                });
            }
        }

        /// <summary>
        /// The predicate is invoked for every assembly element, so it must not be null.
        /// </summary>
        public static List<Element> GetValidMembers(AssemblyInstance assemblyInstance,
            Predicate<Element> validToDimensionPredicate)
        {
            return assemblyInstance.GetAllAssemblyElements().Where(x => validToDimensionPredicate.Invoke(x)).ToList();
        }

        /// <summary>
        /// Width receives the depth value. Volume is the product of the three sizes; for length 5,
        /// height 3 and depth 0.5 it is 7.5.
        /// </summary>
        public static void SetDimensions(Element element, double depth, double length, double height)
        {
            element.SetParameterValue("Assembly Depth", depth);
            element.SetParameterValue("Assembly Width", depth);
            element.SetParameterValue("Assembly Length", length);
            element.SetParameterValue("Assembly Height", height);
            element.SetParameterValue("Assembly Volume", length * height * depth);
        }

        public static void SetArea(Element element, double area)
        {
            element.SetParameterValue("Assembly Area", area);
        }
    }
}
