// Stand-in for Karamba (a structural plug-in for Grasshopper) materials and cross-sections: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Karamba.Materials;

namespace Karamba.Materials
{
  public class FemMaterial
  {
    public enum FlowHypothesis { mises }
    protected double e, g3, unitWeight, alpha;
    protected FemMaterial(string family, string name, Color color) { this.family = family; this.name = name; this.color = color; }
    public string family { get; set; }
    public string name { get; set; }
    public Color color { get; set; }
    public Guid guid { get; } = Guid.NewGuid();
    // An isotropic material has the same value in every direction/layer index.
    public double E(int index) => e;
    public double G3(int index) => g3;
    public double gamma() => unitWeight;
    public double alphaT(int index) => alpha;
  }

  public class FemMaterial_Isotrop : FemMaterial
  {
    public FemMaterial_Isotrop(string family, string name, double E, double G12, double G3, double gamma, double ft, double fc, FlowHypothesis flowHypothesis, double alphaT, Color color) : base(family, name, color)
    {
      e = E; this.G12 = G12; g3 = G3; unitWeight = gamma; this.ft = ft; this.fc = fc; this.flowHypothesis = flowHypothesis; alpha = alphaT;
    }
    public double G12 { get; }
    public double ft { get; }
    public double fc { get; }
    public FlowHypothesis flowHypothesis { get; }
  }
}

namespace Karamba.CrossSections
{
  public abstract class CroSec
  {
    protected CroSec(string family, string name, string country, Color color, FemMaterial material = null)
    { this.family = family; this.name = name; this.country = country; this.color = color; this.material = material; }
    public string family { get; set; }
    public string name { get; set; }
    public string country { get; set; }
    public Color color { get; set; }
    public FemMaterial material { get; set; }
    public Guid guid { get; } = Guid.NewGuid();
    public double?[] props { get; set; }
    public List<string> elemIds { get; } = new List<string>();
    public void AddElemId(string id) { if (!elemIds.Contains(id)) elemIds.Add(id); }
    public abstract double getHeight();
  }

  // Section values live in props: A [1], Ay [2], Az [3], Iyy [4], Izz [9], Ipp [13].
  public abstract class CroSec_Beam : CroSec
  {
    protected CroSec_Beam(string family, string name, string country, Color color, FemMaterial material) : base(family, name, country, color, material) { }
    double Get(int i) => props?[i] ?? 0;
    void Set(int i, double v) { if (props == null) props = new double?[14]; props[i] = v; }
    public double A { get => Get(1); set => Set(1, value); }
    public double Ay { get => Get(2); set => Set(2, value); }
    public double Az { get => Get(3); set => Set(3, value); }
    public double Iyy { get => Get(4); set => Set(4, value); }
    public double Izz { get => Get(9); set => Set(9, value); }
    public double Ipp { get => Get(13); set => Set(13, value); }
  }

  public class CroSec_I : CroSec_Beam
  {
    public CroSec_I(string family, string name, string country, Color color, FemMaterial material, double height, double uf_width, double lf_width, double uf_thick, double lf_thick, double w_thick, double fillet_r, double extra1, double extra2)
      : base(family, name, country, color, material)
    {
      _height = height; this.uf_width = uf_width; this.lf_width = lf_width; this.uf_thick = uf_thick; this.lf_thick = lf_thick; this.w_thick = w_thick; this.fillet_r = fillet_r; extras = new[] { extra1, extra2 };
    }
    public double _height, uf_width, lf_width, uf_thick, lf_thick, w_thick, fillet_r;
    public readonly double[] extras;
    public override double getHeight() => _height;
  }

  public class CroSec_Box : CroSec_I
  {
    public CroSec_Box(string family, string name, string country, Color color, FemMaterial material, double height, double uf_width, double lf_width, double uf_thick, double lf_thick, double w_thick, double fillet_r, double extra)
      : base(family, name, country, color, material, height, uf_width, lf_width, uf_thick, lf_thick, w_thick, fillet_r, extra, 0) { }
  }

  public class CroSec_Trapezoid : CroSec_Box
  {
    public CroSec_Trapezoid(string family, string name, string country, Color color, FemMaterial material, double height, double uf_width, double lf_width)
      : base(family, name, country, color, material, height, uf_width, lf_width, 0, 0, 0, 0, 0) { }
  }

  public class CroSec_Circle : CroSec_Beam
  {
    readonly double diameter, thickness;
    public CroSec_Circle(string family, string name, string country, Color color, FemMaterial material, double diameter, double thickness)
      : base(family, name, country, color, material) { this.diameter = diameter; this.thickness = thickness; }
    public override double getHeight() => diameter;
    public double getThickness() => thickness;
  }

  public class CroSec_Shell_ElemData
  {
    public CroSec_Shell_ElemData(double thickness, double ecce, FemMaterial material) { this.thickness = thickness; this.ecce = ecce; this.material = material; }
    public double thickness { get; }
    public double ecce { get; }
    public FemMaterial material { get; }
  }

  // The shell's material is that of its first layer; its height the sum of the layer thicknesses.
  public class CroSec_Shell : CroSec
  {
    public CroSec_Shell(string family, string name, string country, Color color, List<CroSec_Shell_ElemData> elemData)
      : base(family, name, country, color, elemData?.FirstOrDefault()?.material) { this.elemData = elemData ?? new List<CroSec_Shell_ElemData>(); }
    public List<CroSec_Shell_ElemData> elemData { get; }
    public override double getHeight() => elemData.Sum(d => d.thickness);
  }

  // A spring's props are its six stiffnesses (null: rigid).
  public class CroSec_Spring : CroSec
  {
    public CroSec_Spring(string family, string name, string country, Color color, double?[] stiffnesses) : base(family, name, country, color) { props = stiffnesses; }
    public override double getHeight() => 0;
  }
}
