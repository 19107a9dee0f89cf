using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.GeometryAnalyzer.HostModel;
using DallaZo.GeometryAnalyzer.Models;

namespace DallaZo.GeometryAnalyzer.Analyzers
{
    /// <summary>
    /// Finds the beams one roof, or roofs that meet, call for where their top faces meet: hips,
    /// valleys and ridges.
    /// </summary>
    public class RoofAnalyzer
    {
        private const double Tolerance = 1e-6;

        public RoofAnalyzer(List<HostM> hosts)
        {
            Hosts = hosts;
        }

        public List<HostM> Hosts { get; }

        /// <summary>
        /// What the user picked that led to this analyzer (the split extensions' HostSplitM).
        /// </summary>
        public List<object> SelectedHostInUiWhichLeadedToFormingThisObject { get; set; }

        /// <summary>
        /// The beams found by AnalyzeLayerFacesForBeamTypes.
        /// </summary>
        public List<RoofBeamM> RoofBeams { get; } = new List<RoofBeamM>();

        /// <summary>
        /// Looks at each two top faces (the face picked, else all the host's top faces): a line
        /// they share, in whole or in part, is a hip, valley or ridge; an edge of one roof lying
        /// across another roof's face is a valley between the two.
        /// </summary>
        public void AnalyzeLayerFacesForBeamTypes()
        {
            RoofBeams.Clear();
            var faces = Hosts.SelectMany(h => (h.SelectedFace != null ? new List<HostFace> { h.SelectedFace } : h.HostAllFaces.Where(f => f.FaceI.IsTopFace).ToList())
                .Select(f => new { Host = h, Face = f.FaceI })).ToList();
            for (int i = 0; i < faces.Count; i++)
            {
                for (int j = i + 1; j < faces.Count; j++)
                {
                    foreach (Curve a in faces[i].Face.EdgeCurves)
                    {
                        foreach (Curve b in faces[j].Face.EdgeCurves)
                        {
                            CurvesConnectionType connection = GetConnectionType(a, b, out Curve common);
                            if (connection != CurvesConnectionType.None)
                            {
                                AddBeam(faces[i].Host, faces[i].Face, faces[j].Face, common, connection);
                            }
                        }
                    }
                    if (faces[i].Host != faces[j].Host)
                    {
                        AddEdgesAcross(faces[i].Host, faces[i].Face, faces[j].Face);
                        AddEdgesAcross(faces[j].Host, faces[j].Face, faces[i].Face);
                    }
                }
            }
        }

        private void AddEdgesAcross(HostM host, FaceInfo face, FaceInfo other)
        {
            foreach (Curve a in face.EdgeCurves)
            {
                if (other.EdgeCurves.All(b => GetConnectionType(a, b, out _) == CurvesConnectionType.None)
                    && other.Contains(a.GetEndPoint(0)) && other.Contains(a.GetEndPoint(1)))
                {
                    // The valley is framed from its upper end (P2) down to its lower end (P1).
                    bool startIsLower = a.GetEndPoint(0).Z < a.GetEndPoint(1).Z;
                    AddBeam(host, face, other, startIsLower ? Line.CreateBound(a.GetEndPoint(1), a.GetEndPoint(0)) : a, CurvesConnectionType.FullJacObliqueP2_P1);
                }
            }
        }

        /// <summary>
        /// Going from the line into this face leads below the other face's plane at an outer edge:
        /// a ridge when level, else a hip; above it at an inner edge: a valley.
        /// </summary>
        private void AddBeam(HostM host, FaceInfo face, FaceInfo other, Curve line, CurvesConnectionType connection)
        {
            XYZ middle = (line.GetEndPoint(0) + line.GetEndPoint(1)) / 2;
            XYZ intoFace = face.Normal.CrossProduct(line.GetEndPoint(1) - line.GetEndPoint(0));
            if ((face.Center - middle).DotProduct(intoFace) < 0)
            {
                intoFace = intoFace.Negate();
            }
            bool outer = intoFace.DotProduct(other.Normal) < -Tolerance;
            bool level = System.Math.Abs(line.GetEndPoint(1).Z - line.GetEndPoint(0).Z) < Tolerance;
            RoofBeams.Add(new RoofBeamM
            {
                RoofbeamType = !outer ? RoofBeamType.JacCHip : level ? RoofBeamType.RidgeJoist : RoofBeamType.JacAHip,
                ConnectionType = connection,
                LC = line,
                LCTransformed = line,
                Host = host.Host,
            });
        }

        /// <summary>
        /// Two lines on one straight line relate by the part they share: all of both, or part.
        /// </summary>
        private static CurvesConnectionType GetConnectionType(Curve a, Curve b, out Curve common)
        {
            common = null;
            XYZ start = a.GetEndPoint(0);
            XYZ direction = (a.GetEndPoint(1) - start).Normalize();
            XYZ b0 = b.GetEndPoint(0) - start;
            XYZ b1 = b.GetEndPoint(1) - start;
            if (b0.CrossProduct(direction).GetLength() > Tolerance || b1.CrossProduct(direction).GetLength() > Tolerance)
            {
                return CurvesConnectionType.None;
            }
            double from = System.Math.Max(0, System.Math.Min(b0.DotProduct(direction), b1.DotProduct(direction)));
            double to = System.Math.Min(a.Length, System.Math.Max(b0.DotProduct(direction), b1.DotProduct(direction)));
            if (to - from < Tolerance)
            {
                return CurvesConnectionType.None;
            }
            common = Line.CreateBound(start + direction * from, start + direction * to);
            return System.Math.Abs(a.Length - b.Length) < Tolerance && System.Math.Abs(to - from - a.Length) < Tolerance
                ? CurvesConnectionType.AreEqual
                : CurvesConnectionType.Common;
        }
    }
}
