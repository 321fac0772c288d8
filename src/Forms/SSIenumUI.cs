/*
 * Each subclass fills the inherited listBox1 with Enum.GetNames of one enum and converts between
 * the selected row and an enum value. Enum.GetNames orders names by underlying value (unsigned
 * magnitude), so row k holds the k-th smallest value. There are three conversions: a direct index
 * cast, which fits enums numbered 0, 1, 2; an index offset by one, which fits enums numbered from
 * 1; and Enum.Parse of the selected name, which ignores numbering. Every setArgs goes through
 * SelectedIndex, which throws ArgumentOutOfRangeException below -1 or at or past the row count.
 */
using System;
using ST = ZenviNia.Structure.StructLoads;

namespace ZenviNia.Forms
{
    /// <summary>
    /// getArgs adds one to the row index and setArgs subtracts one, so row 0 stands for value 1,
    /// and setArgs with value 3 selects row 2.
    /// </summary>
    public class InsertPointUI : SSIenumUI
    {
        public InsertPointUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPSect.Cardinal));
            // Selecting the first row makes getArgs return value 1 before the user picks anything.
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.SAPSect.Cardinal getArgs()
        {
             // With nothing selected, SelectedIndex is -1, so this yields value 0.
             return (Structure.SAP.SAPSect.Cardinal)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPSect.Cardinal type)
        {
            // A value of 0 gives index -1, which clears the selection instead of throwing.
            listBox1.SelectedIndex = (int)type -1;
        }
    }
    /// <summary>
    /// Row index and enum value are the same integer in both directions.
    /// </summary>
    public class CartAxisUI : SSIenumUI
    {
        public CartAxisUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.CARTAXIS));
            // Preselects the third name, so the enum needs at least three names or this assignment
            // throws.
            listBox1.SelectedIndex = 2;
        }
        internal ZenviNia.Structure.CARTAXIS getArgs()
        {
             // With no selection this returns -1 cast to the enum type, which raises no exception.
             return (Structure.CARTAXIS)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.CARTAXIS type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Uses the same direct mapping and third-row default as CartAxisUI, with the same three-name
    /// minimum.
    /// </summary>
    public class DirectionUI : SSIenumUI
    {
        public DirectionUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.DIRECTION));
            listBox1.SelectedIndex = 2;
        }
        internal ZenviNia.Structure.DIRECTION getArgs()
        {
             return (Structure.DIRECTION)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.DIRECTION type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// No SelectedIndex is set here, so the starting selection is whatever binding the DataSource
    /// leaves behind.
    /// </summary>
    public class RefAxisUI : SSIenumUI
    {
        public RefAxisUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ST.AxisReference));
        }
        internal ST.AxisReference getArgs()
        {
            // A direct cast, so the enum values must run 0, 1, 2 in list order for the row to
            // match its name.
            return (ST.AxisReference)listBox1.SelectedIndex;
        }
        internal void setArgs(ST.AxisReference type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Defaults to the seventh name (index 6), so an enum with fewer than seven names makes the
    /// constructor throw.
    /// </summary>
    public class StructLCTypeUI : SSIenumUI
    {
        public StructLCTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ST.StructLoadCase.TYPE));
            listBox1.SelectedIndex = 6;
        }
        internal ST.StructLoadCase.TYPE getArgs()
        {
            return (ST.StructLoadCase.TYPE)listBox1.SelectedIndex;
        }
        internal void setArgs(ST.StructLoadCase.TYPE type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Direct index mapping, with the first row preselected.
    /// </summary>
    public class StructLComboTypeUI : SSIenumUI
    {
        public StructLComboTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ST.StructLoadCaseCombination.Type));
            listBox1.SelectedIndex = 0;
        }
        internal ST.StructLoadCaseCombination.Type getArgs()
        {
            return (ST.StructLoadCaseCombination.Type)listBox1.SelectedIndex;
        }
        internal void setArgs(ST.StructLoadCaseCombination.Type type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Direct index mapping with no default selection set.
    /// </summary>
    public class LoadTempBeamTypeUI : SSIenumUI
    {
        public LoadTempBeamTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ST.StructLoadBeamTemp.TYPE));
        }
        internal ST.StructLoadBeamTemp.TYPE getArgs()
        {
            return (ST.StructLoadBeamTemp.TYPE)listBox1.SelectedIndex;
        }
        internal void setArgs(ST.StructLoadBeamTemp.TYPE type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// This picker and the concrete, rebar, tendon, aluminium and cold-formed pickers below all use
    /// the plus-one offset of InsertPointUI. None of them sets a default row.
    /// </summary>
    public class StructureStandardSteelUI : SSIenumUI
    {
        public StructureStandardSteelUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel getArgs()
        {
            // Row 0 maps to value 1 and row 4 to value 5.
            return (Structure.SAP.SapMaterial.SapMaterialStdSteel)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel sm)
        {
            // Passing value 0 clears the selection, and a negative value throws.
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }
    public class StructureStandardConcreteUI : SSIenumUI
    {
        public StructureStandardConcreteUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete getArgs()
        {
            // With no selection this returns value 0, as in every plus-one picker.
            return (Structure.SAP.SapMaterial.SapMaterialStdConcrete)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete sm)
        {
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }
    public class StructureStandardRebarUI : SSIenumUI
    {
        public StructureStandardRebarUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar getArgs()
        {
            // The offset assumes the rebar enum's lowest value is 1. If it started at 0, every row
            // would map to the next name's value.
            return (Structure.SAP.SapMaterial.SapMaterialStdRebar)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar sm)
        {
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }
    public class StructureStandardTendonUI : SSIenumUI
    {
        public StructureStandardTendonUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon getArgs()
        {
            // Reads the offset index the same way as the other material pickers, so tendon values
            // are also taken to start at 1.
            return (Structure.SAP.SapMaterial.SapMaterialStdTendon)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon sm)
        {
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }
    /// <summary>
    /// Unlike the material pickers around it, this uses the row index unchanged, so its enum is
    /// expected to start at 0.
    /// </summary>
    public class SAPCableTypeUI : SSIenumUI
    {
        public SAPCableTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPCableType));
        }
        internal ZenviNia.Structure.SAP.SAPCableType getArgs()
        {
            return (Structure.SAP.SAPCableType)(listBox1.SelectedIndex);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPCableType sm)
        {
            listBox1.SelectedIndex = (int)sm;
        }
    }
    public class StructureStandardAlumUI : SSIenumUI
    {
        public StructureStandardAlumUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdAluminium));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdAluminium getArgs()
        {
            // Row index plus one, so row 2 maps to value 3.
            return (Structure.SAP.SapMaterial.SapMaterialStdAluminium)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdAluminium sm)
        {
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }
    public class StructureStandardColdFormedUI : SSIenumUI
    {
        public StructureStandardColdFormedUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdColdFormed));
        }
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdColdFormed getArgs()
        {
            // Like the other plus-one pickers, this returns value 0 when nothing is selected.
            return (Structure.SAP.SapMaterial.SapMaterialStdColdFormed)(listBox1.SelectedIndex + 1);
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdColdFormed sm)
        {
            listBox1.SelectedIndex = (int)sm - 1;
        }
    }

    /// <summary>
    /// Uses a direct cast both ways with no default row, the same as the two pickers that follow.
    /// </summary>
    public class HingeUnloadingUI : SSIenumUI
    {
        public HingeUnloadingUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPHingeUnloading));
        }
        internal Structure.SAP.SAPHingeUnloading getArgs()
        {
             return (Structure.SAP.SAPHingeUnloading)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPHingeUnloading sm)
        {
            listBox1.SelectedIndex = (int)sm;
        }
    }
		/// <summary>
		/// Direct mapping: setArgs with a value equal to the row count throws.
		/// </summary>
		public class SAPAutoSelectTypeUI : SSIenumUI
    {
        public SAPAutoSelectTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPAutoSelect.Type));
        }
        internal Structure.SAP.SAPAutoSelect.Type getArgs()
        {
             return (Structure.SAP.SAPAutoSelect.Type)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPAutoSelect.Type sm)
        {
            listBox1.SelectedIndex = (int)sm;
        }
    }
    /// <summary>
    /// Direct index mapping with no default set in the constructor.
    /// </summary>
    public class GeometricNonLinearityUI : SSIenumUI
    {
        public GeometricNonLinearityUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPGeometricNonLinearity));
        }
        internal Structure.SAP.SAPGeometricNonLinearity getArgs()
        {
             return (Structure.SAP.SAPGeometricNonLinearity)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPGeometricNonLinearity sm)
        {
            listBox1.SelectedIndex = (int)sm;
        }
    }
    /// <summary>
    /// Direct mapping for a nested enum. Index 0 is its smallest value.
    /// </summary>
    public class DOFUI : SSIenumUI
    {
        public DOFUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPFullLoadApplicationControl.DOF));
        }
        internal ZenviNia.Structure.SAP.SAPFullLoadApplicationControl.DOF getArgs()
        {
             return (Structure.SAP.SAPFullLoadApplicationControl.DOF)listBox1.SelectedIndex;
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPFullLoadApplicationControl.DOF sm)
        {
            listBox1.SelectedIndex = (int)sm;
        }
    }
		/// <summary>
		/// getArgs parses the selected name, so it does not depend on numbering, while setArgs
		/// subtracts one from the value. The two round-trip only when values run 1, 2, 3 in list
		/// order. For example, value 2 selects row 1, whose name parses back to 2.
		/// </summary>
		public class AreaTypeUI : SSIenumUI
    {
        public AreaTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.ShellType));
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.ShellType getArgs()
        {
             // With no selection, SelectedItem is null, so ToString throws NullReferenceException
             // before Enum.Parse runs.
             return (Structure.SAP.ShellType)Enum.Parse(typeof(ZenviNia.Structure.SAP.ShellType), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.ShellType type)
        {
            // Value 0 would clear the selection, since the index becomes -1.
            listBox1.SelectedIndex = (int)type-1;
        }
    }
    /// <summary>
    /// getArgs parses by name, setArgs selects by raw value, and the second row is the default.
    /// </summary>
    public class PlaneTypeUI : SSIenumUI
    {
        public PlaneTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.PlaneType));
            listBox1.SelectedIndex = 1;
        }
        internal ZenviNia.Structure.SAP.PlaneType getArgs()
        {
             // Parsing the name keeps the result right even if enum values are not consecutive.
             return (Structure.SAP.PlaneType)Enum.Parse(typeof(ZenviNia.Structure.SAP.PlaneType), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.PlaneType type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Defaults to the fourth name, so the axis enum needs at least four names.
    /// </summary>
    public class SAPDiaphragmConstraintAxisUI : SSIenumUI
    {
        public SAPDiaphragmConstraintAxisUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPConstraintAxis.AXIS));
            listBox1.SelectedIndex = 3;
        }
        internal ZenviNia.Structure.SAP.SAPConstraintAxis.AXIS getArgs()
        {
             return (Structure.SAP.SAPConstraintAxis.AXIS)Enum.Parse(typeof(Structure.SAP.SAPConstraintAxis.AXIS), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPConstraintAxis.AXIS type)
        {
            // setArgs treats the value as a zero-based row index, so it relies on values starting
            // at 0.
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Parses the selected name in getArgs and uses the value as the index in setArgs, with the
    /// first row as default.
    /// </summary>
    public class FaceAreaUI : SSIenumUI
    {
        public FaceAreaUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.AreaFace));
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.AreaFace getArgs()
        {
             return (Structure.SAP.AreaFace)Enum.Parse(typeof(Structure.SAP.AreaFace), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.AreaFace type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// The constructor leaves no row selected, so calling getArgs before a row is chosen throws
    /// from the null SelectedItem.
    /// </summary>
    public class LoadPatternTypeUI : SSIenumUI
    {
        public LoadPatternTypeUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPLoadPattern.LOADTYPE));
            listBox1.SelectedIndex = -1;
        }
        internal ZenviNia.Structure.SAP.SAPLoadPattern.LOADTYPE getArgs()
        {
             return (Structure.SAP.SAPLoadPattern.LOADTYPE)Enum.Parse(typeof(Structure.SAP.SAPLoadPattern.LOADTYPE), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPLoadPattern.LOADTYPE type)
        {
            // Subtracts one, so value 1 selects the first row and value 0 clears the selection.
            listBox1.SelectedIndex = (int)type-1;
        }
    }
    /// <summary>
    /// Parses by name and sets by raw value, with the first row preselected.
    /// </summary>
    public class NonPrismaticVariationUI : SSIenumUI
    {
        public NonPrismaticVariationUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SapSectNonPrismatic.Variation));
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.SapSectNonPrismatic.Variation getArgs()
        {
             return (Structure.SAP.SapSectNonPrismatic.Variation)Enum.Parse(typeof(Structure.SAP.SapSectNonPrismatic.Variation), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.SapSectNonPrismatic.Variation type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Same name-parse and raw-index pairing, so getArgs and setArgs agree only if the enum values
    /// run 0, 1, 2.
    /// </summary>
    public class SolverNatureUI : SSIenumUI
    {
        public SolverNatureUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPSolverOptions.Nature));
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.SAPSolverOptions.Nature getArgs()
        {
             return (Structure.SAP.SAPSolverOptions.Nature)Enum.Parse(typeof(Structure.SAP.SAPSolverOptions.Nature), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPSolverOptions.Nature type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
	/// <summary>
	/// Same pairing as SolverNatureUI, with the first row preselected.
	/// </summary>
	public class SolverProcessUI : SSIenumUI
    {
        public SolverProcessUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPSolverOptions.Process));
            listBox1.SelectedIndex = 0;
        }
        internal ZenviNia.Structure.SAP.SAPSolverOptions.Process getArgs()
        {
             // Throws NullReferenceException if the selection was cleared, because SelectedItem is
             // null.
             return (Structure.SAP.SAPSolverOptions.Process)Enum.Parse(typeof(Structure.SAP.SAPSolverOptions.Process), listBox1.SelectedItem.ToString());
        }
        internal void setArgs(ZenviNia.Structure.SAP.SAPSolverOptions.Process type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
    /// <summary>
    /// Returns to a direct cast in both directions, with the first row as default. Row 0 therefore
    /// maps to value 0.
    /// </summary>
    public class AreaUnitUI : SSIenumUI
    {
        public AreaUnitUI() : base()
        {
            listBox1.DataSource = Enum.GetNames(typeof(Units.Area));
            listBox1.SelectedIndex = 0;
        }
        internal Units.Area getArgs()
        {
             return (Units.Area)listBox1.SelectedIndex;
        }
        internal void setArgs(Units.Area type)
        {
            listBox1.SelectedIndex = (int)type;
        }
    }
}
