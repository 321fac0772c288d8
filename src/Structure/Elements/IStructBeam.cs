/*
 * Describes a beam element through its ids, end nodes, property id, section name, Rhino centre
 * curve, local axes plane, mesh and solid. The solid can be built with or without fillets.
 */
using System;
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructBeam
    {
        int ID { get; }
        string Name { get; }
        Curve Curve { get; }
        Plane OrientationPlane();
        int NodeA { get; }
        int NodeB { get; }
        int PropID { get; }
        Guid Guid { get; }
        Mesh MeshRep { get; }
        Brep GetBrep(bool fillets);
        string AnalysisSection { get; }
    }
}
