/*
 * Provides Grasshopper parameters and components for picking standard structural materials
 * (tendon, concrete, aluminium, cold-formed, plus steel and rebar through their own parameters)
 * and turning each pick into a structural material object. Each parameter stores its choice as
 * persistent data and edits it through a custom control inside a dropdown menu item. A snapshot of
 * the stored values is taken before editing, Enter commits the control's value, and Escape or
 * Cancel puts the snapshot back. Each component registers one of these parameters with a default
 * value and reads the chosen standard. It passes that standard's Value to the matching allocate
 * call on pelnoVan and outputs the result wrapped in GH_StructMaterial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Persistent parameter holding a standard tendon choice; its value is set only through the
	/// custom menu control, because both prompt overrides below decline to gather input.
	/// </summary>
	public class ParamStructStandardTendon : GH_PersistentParam<GH_StdTendon>
	{
		/// <summary>
		/// Copy of the persistent values taken before editing, so Escape can put them back; filled
		/// when the item is built and on each dropdown opening, and emptied on closing.
		/// </summary>
		protected List<GH_StdTendon> m_old_options = new List<GH_StdTendon>();
		public ParamStructStandardTendon()
			: base(new GH_InstanceDescription("Standard Structure Tendon", "N", "Standard Structure Tendon", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

		/// <summary>
		/// Grasshopper identifies saved instances by this Guid, so changing it stops existing
		/// definitions from loading this parameter.
		/// </summary>
		public override Guid ComponentGuid => new Guid("{33A0A817-4C4A-4fb4-881D-B761D2B11567}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeRestraint;
		/// <summary>
		/// Hidden keeps the parameter off the toolbar; it appears through the components that add
		/// it as an input.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		/// <summary>
		/// Builds the dropdown item whose child is the editing control, seeds that control,
		/// snapshots the current data and wires the key and open/close handlers.
		/// </summary>
		protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			System.Windows.Forms.ToolStripMenuItem Item = new System.Windows.Forms.ToolStripMenuItem("Steel");
			Forms.StructureStandardTendonUI m_ui_lopts = new Forms.StructureStandardTendonUI();
			// The control is seeded from stored data only when exactly one value exists; with zero
			// or several values (for example two items) it opens on FREYSSINET instead of picking
			// one of them.
			if (PersistentData.DataCount == 1)
				m_ui_lopts.setArgs(PersistentData.get_FirstItem(true).Value);
			else
				m_ui_lopts.setArgs(SapMaterial.SapMaterialStdTendon.FREYSSINET);
			// First snapshot, taken as the menu is built, so an Escape is undoable even before any
			// opening event has fired.
			m_old_options = new List<GH_StdTendon>();
			foreach (GH_StdTendon s in PersistentData)
				m_old_options.Add(s);
			// Key presses inside the embedded control are routed to Menu_LoftOptionsKeyDown, which
			// is where edits are committed or rolled back.
			GH_DocumentObject.Menu_AppendCustomItem(Item.DropDown, m_ui_lopts, Menu_LoftOptionsKeyDown);
			// The snapshot is emptied when the dropdown closes and taken again when it reopens,
			// so an Escape after reopening restores the values present at that point.
			Item.DropDownClosed += Menu_LoftOptionsClosed;
			Item.DropDownOpening += (sd, ev) =>
			{
				m_old_options = new List<GH_StdTendon>();
				foreach (GH_StdTendon o in PersistentData)
					m_old_options.Add(o);
			};

			return Item;
		}

		/// <summary>
		/// Runs when the dropdown closes; after this, a restore would put back nothing until the
		/// opening handler takes a new snapshot.
		/// </summary>
		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			m_old_options.Clear();
		}

		/// <summary>
		/// Returns accept without gathering or changing any values, so plural picking adds nothing
		/// beyond what the menu control sets.
		/// </summary>
		protected override GH_GetterResult Prompt_Plural(ref List<GH_StdTendon> values)
		{
			return GH_GetterResult.accept;
		}
		/// <summary>
		/// Returning cancel reports the single-value prompt as abandoned, leaving the menu control
		/// as the way to set a value.
		/// </summary>
		protected override GH_GetterResult Prompt_Singular(ref GH_StdTendon value)
		{
			return GH_GetterResult.cancel;
		}

		/// <summary>
		/// Commits or rolls back the control's edit depending on the key; other keys are ignored
		/// and leave the data unchanged.
		/// </summary>
		protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Enter replaces whatever was stored, of any count, with exactly one value read
				// from the control; three stored items become one.
				case System.Windows.Forms.Keys.Enter:
					PersistentData.Clear();
					PersistentData.Append(new GH_StdTendon((sender.Control as Forms.StructureStandardTendonUI).getArgs()));
					// Expiring with recompute set re-solves this parameter and everything
					// downstream, so the new material flows through at once.
					this.ExpireSolution(true);
					break;
				// Cancel and Escape share one path: clear, then refill from the snapshot, so the
				// data returns to its state when the dropdown last opened.
				case System.Windows.Forms.Keys.Cancel:
				case System.Windows.Forms.Keys.Escape:
					PersistentData.Clear();
					if (m_old_options != null)
						PersistentData.AppendRange(m_old_options);
					this.ExpireSolution(true);
					break;
			}
		}
	}
	/// <summary>
	/// Concrete counterpart of the tendon parameter, with the same snapshot, commit and restore
	/// flow.
	/// </summary>
	public class ParamStructStandardConcrete : GH_PersistentParam<GH_StdConcrete>
	{
		/// <summary>
		/// Snapshot of persistent values for the Escape restore, renewed on menu build and on each
		/// opening and cleared on closing.
		/// </summary>
		protected List<GH_StdConcrete> m_old_options = new List<GH_StdConcrete>();
		public ParamStructStandardConcrete()
			: base(new GH_InstanceDescription("Standard Structure Concrete", "N", "Standard Structure Concrete", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

		public override Guid ComponentGuid => new Guid("{515F4209-6EBB-460b-9722-9CAF761E9AFA}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeRestraint;
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			System.Windows.Forms.ToolStripMenuItem Item = new System.Windows.Forms.ToolStripMenuItem("Concrete");
			Forms.StructureStandardConcreteUI m_ui_lopts = new Forms.StructureStandardConcreteUI();
			// A single stored value seeds the control; otherwise it opens on _3000Psi.
			if (PersistentData.DataCount == 1)
				m_ui_lopts.setArgs(PersistentData.get_FirstItem(true).Value);
			else
				m_ui_lopts.setArgs(SapMaterial.SapMaterialStdConcrete._3000Psi);
			m_old_options = new List<GH_StdConcrete>();
			foreach (GH_StdConcrete s in PersistentData)
				m_old_options.Add(s);
			// Key events from the embedded control go to the handler below, which commits on Enter
			// and restores on Escape or Cancel.
			GH_DocumentObject.Menu_AppendCustomItem(Item.DropDown, m_ui_lopts, Menu_LoftOptionsKeyDown);
			Item.DropDownClosed += Menu_LoftOptionsClosed;
			Item.DropDownOpening += (sd, ev) =>
			{
				m_old_options = new List<GH_StdConcrete>();
				foreach (GH_StdConcrete o in PersistentData)
					m_old_options.Add(o);
			};

			return Item;
		}

		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			m_old_options.Clear();
		}

		protected override GH_GetterResult Prompt_Plural(ref List<GH_StdConcrete> values)
		{
			return GH_GetterResult.accept;
		}
		/// <summary>
		/// Assigns a fresh default concrete to the out value yet returns cancel, which reports the
		/// prompt as abandoned.
		/// </summary>
		protected override GH_GetterResult Prompt_Singular(ref GH_StdConcrete value)
		{
			value = new GH_StdConcrete();
			return GH_GetterResult.cancel;
		}

		/// <summary>
		/// Enter stores exactly one value read from the control; Escape or Cancel refills from the
		/// snapshot. Both re-solve downstream.
		/// </summary>
		protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.Enter:
					PersistentData.Clear();
					PersistentData.Append(new GH_StdConcrete((sender.Control as Forms.StructureStandardConcreteUI).getArgs()));
					this.ExpireSolution(true);
					break;
				case System.Windows.Forms.Keys.Cancel:
				case System.Windows.Forms.Keys.Escape:
					PersistentData.Clear();
					if (m_old_options != null)
						PersistentData.AppendRange(m_old_options);
					this.ExpireSolution(true);
					break;
			}
		}
	}
    /// <summary>
    /// Component turning a standard aluminium choice into a structural material, reading it from
    /// input 0.
    /// </summary>
    public class ggCreateAlum_OBSOLETE : ggCreateSAPMaterialBase
	{
		public ggCreateAlum_OBSOLETE()
			: base(ggGH.mPref + "Material Std-Alum", "ggAlum", "Create Structural Alum") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			ParamStructStandardAlum tpar = new ParamStructStandardAlum();
			// A default persistent value lets the component solve without any upstream wire.
			tpar.SetPersistentData(new GH_StdAlum());
			pManager.AddParameter(tpar, "Standard Structure Alum", "S", "Standard Structure Alum", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		/// <summary>
		/// Reads the aluminium standard, asks pelnoVan.allocateAluminium for the material and
		/// outputs it wrapped; a null result becomes an error message and leaves the output empty.
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdAlum alum = null;
			// GetData returns false when the input holds no data; returning early leaves the
			// output unset for this iteration.
			if (!DA.GetData(0, ref alum)) return;
		  	StructMaterial mat = pelnoVan.allocateAluminium(alum.Value);
			if (mat != null)
				DA.SetData(0, new GH_StructMaterial(mat));
			else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
		}
		public override Guid ComponentGuid => new Guid("{F6114959-6252-44ad-BACB-8F67FBBE2760}");
    }
	/// <summary>
	/// Cold-formed counterpart of the aluminium component, also reading its choice from input 0.
	/// </summary>
	public class ggCreateColdFormed_OBSOLETE : ggCreateSAPMaterialBase
	{
		public ggCreateColdFormed_OBSOLETE()
			: base(ggGH.mPref + "Material Std-ColdFormed", "ggCF", "Create Structural ColdFormed") { }

		/// <summary>
		/// Hidden from the toolbar while still loadable in existing definitions.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			ParamStructStandardColdFormed tpar = new ParamStructStandardColdFormed();
			tpar.SetPersistentData(new GH_StdColdFormed());
			pManager.AddParameter(tpar, "Standard Structure ColdFormed", "S", "Standard Structure ColdFormed", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdColdFormed stdset = null;
			// No data on input 0 ends the solve with nothing output; otherwise the standard's
			// Value goes to allocateColdFormed and a null result is reported as an error.
			if (!DA.GetData(0, ref stdset)) return;
		  	StructMaterial mat = pelnoVan.allocateColdFormed(stdset.Value);
			if (mat != null)
				DA.SetData(0, new GH_StructMaterial(mat));
			else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
		}
		public override Guid ComponentGuid => new Guid("{10C51D95-EAE6-42ae-86B5-62D2AF6363B9}");
    }
	/// <summary>
	/// Steel material component with a name input at index 0 and the steel standard at index 1.
	/// </summary>
	public class ggCreateSteelSS_OBSOLETE : ggGHComp
	{
		public ggCreateSteelSS_OBSOLETE()
			: base(ggGH.mPref + "Create Steel", "ggSteel", "Create Structural Steel", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Name input defaults to an empty string so the component solves when it is left
			// unconnected.
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardSteel tpar = new ParamStructStandardSteel();
			tpar.SetPersistentData(new GH_StdSteel());
			pManager.AddParameter(tpar, "Standard Structure Steel", "S", "Standard Structure Steel", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdSteel stdset = null;
			// Only input 1 is read; when present, the allocateSteel result is wrapped and output
			// with no null check.
			if (DA.GetData(1, ref stdset))
				DA.SetData(0, new GH_StructMaterial(pelnoVan.allocateSteel(stdset.Value)));
		}
		public override Guid ComponentGuid => new Guid("{C4803CBF-B191-451e-9DBB-92EEEF01FA12}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
	}
	/// <summary>
	/// Concrete material component; the name sits at index 0 and the concrete standard at index 1.
	/// </summary>
	public class ggCreateConcreteSS_OBSOLETE : ggGHComp
	{
		public ggCreateConcreteSS_OBSOLETE()
			: base(ggGH.mPref + "Create Concrete", "ggConc", "Create Structural Concrete", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardConcrete tpar = new ParamStructStandardConcrete();
			tpar.SetPersistentData(new GH_StdConcrete());
			pManager.AddParameter(tpar, "Standard Structure Concrete", "C", "Standard Structure Concrete", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdConcrete stdset = null;
			// Reads the concrete standard from index 1 and outputs the wrapped allocateConcrete
			// result; with no data the output stays empty.
			if (DA.GetData(1, ref stdset))
				DA.SetData(0, new GH_StructMaterial(pelnoVan.allocateConcrete(stdset.Value)));
		}
		public override Guid ComponentGuid => new Guid("{C2FFB1D0-4562-461c-B301-6079A30324C0}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
	}
	/// <summary>
	/// Aluminium component with the name at index 0, so the standard is read from index 1, unlike
	/// ggCreateAlum_OBSOLETE, which reads index 0.
	/// </summary>
	public class ggCreateAlumSS_OBSOLETE : ggCreateSAPMaterialBase
	{
		public ggCreateAlumSS_OBSOLETE()
			: base(ggGH.mPref + "Create Alum", "ggAlum", "Create Structural Alum") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardAlum tpar = new ParamStructStandardAlum();
			tpar.SetPersistentData(new GH_StdAlum());
			pManager.AddParameter(tpar, "Standard Structure Alum", "S", "Standard Structure Alum", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdAlum alum = null;
			// Index 1 because the name input comes first; with no data the solve stops before any
			// allocation.
			if (!DA.GetData(1, ref alum)) return;
		  	StructMaterial mat = pelnoVan.allocateAluminium(alum.Value);
			if (mat != null)
				DA.SetData(0, new GH_StructMaterial(mat));
			else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
		}
		public override Guid ComponentGuid => new Guid("{A6765F31-91E1-454d-95E5-4E28FE097CD6}");
    }
	/// <summary>
	/// Cold-formed component with a leading name input, so its standard is read from index 1.
	/// </summary>
	public class ggCreateColdFormedSS_OBSOLETE : ggCreateSAPMaterialBase
	{
		public ggCreateColdFormedSS_OBSOLETE()
			: base(ggGH.mPref + "Create ColdFormed", "ggCF", "Create Structural ColdFormed") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardColdFormed tpar = new ParamStructStandardColdFormed();
			tpar.SetPersistentData(new GH_StdColdFormed());
			pManager.AddParameter(tpar, "Standard Structure ColdFormed", "S", "Standard Structure ColdFormed", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdColdFormed stdset = null;
			// Missing data returns early; otherwise allocateColdFormed is called, and a null
			// result produces an error runtime message instead of output.
			if (!DA.GetData(1, ref stdset)) return;
		  	StructMaterial mat = pelnoVan.allocateColdFormed(stdset.Value);
			if (mat != null)
				DA.SetData(0, new GH_StructMaterial(mat));
			else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
		}
		public override Guid ComponentGuid => new Guid("{83CAC520-A44F-4a08-825A-4941C4190AF5}");
    }
	/// <summary>
	/// Rebar material component; the rebar standard is registered after the name input, at index 1.
	/// </summary>
	public class ggCreateRebarSS_OBSOLETE : ggCreateSAPMaterialBase
	{
		public ggCreateRebarSS_OBSOLETE()
			: base(ggGH.mPref + "Create Rebar", "ggRebar", "Create Structural Rebar") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardRebar tpar = new ParamStructStandardRebar();
			tpar.SetPersistentData(new GH_StdRebar());
			pManager.AddParameter(tpar, "Standard Structure Rebar", "R", "Standard Structure Rebar", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdRebar rebar = null;
			// Allocation runs only when input 1 has data; a null material is reported as an error
			// instead of being output.
			if (DA.GetData(1, ref rebar))
			{
			  	StructMaterial mat = pelnoVan.allocateRebar(rebar.Value);
				if (mat != null)
					DA.SetData(0, new GH_StructMaterial(mat));
				else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
			}
		}
		public override Guid ComponentGuid => new Guid("{DB570089-D72D-4d4b-B62C-C1F27C676020}");
    }
	/// <summary>
	/// Tendon material component built on ggGHComp, using the tendon parameter defined at the top
	/// for its second input.
	/// </summary>
	public class ggCreateTendonSS_OBSOLETE : ggGHComp
	{
		public ggCreateTendonSS_OBSOLETE()
			: base(ggGH.mPref + "Create Tendon", "ggTend", "Create Structural Tendon", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
			ParamStructStandardTendon tpar = new ParamStructStandardTendon();
			tpar.SetPersistentData(new GH_StdTendon());
			pManager.AddParameter(tpar, "Standard Structure Tendon", "S", "Standard Structure Tendon", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StdTendon tend = null;
			// Reads the tendon standard from index 1; a non-null allocateTendon result is output,
			// a null one becomes an error message.
			if (DA.GetData(1, ref tend))
			{
			  	StructMaterial mat = pelnoVan.allocateTendon(tend.Value);
				if (mat != null)
					DA.SetData(0, new GH_StructMaterial(mat));
				else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Alex");
			}
		}
		public override Guid ComponentGuid => new Guid("{7149EF43-13BD-4d7b-8925-F5E368D0D288}");
    }
	/// <summary>
	/// Aluminium counterpart of the tendon parameter, edited only through its dropdown control.
	/// </summary>
	public class ParamStructStandardAlum : GH_PersistentParam<GH_StdAlum>
	{
		protected List<GH_StdAlum> m_old_options = new List<GH_StdAlum>();
		public ParamStructStandardAlum()
			: base(new GH_InstanceDescription("Standard Structure Alum", "N", "Standard Structure Alum", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

		public override Guid ComponentGuid => new Guid("{0AE2EBC8-DEB1-44d4-993E-507E86DEDD19}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeRestraint;
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			System.Windows.Forms.ToolStripMenuItem Item = new System.Windows.Forms.ToolStripMenuItem("Alum");
			Forms.StructureStandardAlumUI m_ui_lopts = new Forms.StructureStandardAlumUI();
			// A single stored value seeds the control; zero or several values fall back to _6061.
			if (PersistentData.DataCount == 1)
				m_ui_lopts.setArgs(PersistentData.get_FirstItem(true).Value);
			else
				m_ui_lopts.setArgs(SapMaterial.SapMaterialStdAluminium._6061);
			m_old_options = new List<GH_StdAlum>();
			foreach (GH_StdAlum s in PersistentData)
				m_old_options.Add(s);
			GH_DocumentObject.Menu_AppendCustomItem(Item.DropDown, m_ui_lopts, Menu_LoftOptionsKeyDown);
			Item.DropDownClosed += Menu_LoftOptionsClosed;
			// Each opening replaces the snapshot with the current data, so an Escape during this
			// opening restores exactly what was stored when it began.
			Item.DropDownOpening += (sd, ev) =>
			{
				m_old_options = new List<GH_StdAlum>();
				foreach (GH_StdAlum o in PersistentData)
					m_old_options.Add(o);
			};

			return Item;
		}

		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			m_old_options.Clear();
		}

		protected override GH_GetterResult Prompt_Plural(ref List<GH_StdAlum> values)
		{
			return GH_GetterResult.accept;
		}
		/// <summary>
		/// Assigns a default aluminium value but returns cancel, which reports the prompt as
		/// abandoned.
		/// </summary>
		protected override GH_GetterResult Prompt_Singular(ref GH_StdAlum value)
		{
			value = new GH_StdAlum();
			return GH_GetterResult.cancel;
		}

		/// <summary>
		/// Enter leaves exactly one value from the control; Escape or Cancel clears and refills
		/// from the snapshot. Either way the solution is expired and recomputed.
		/// </summary>
		protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.Enter:
					PersistentData.Clear();
					PersistentData.Append(new GH_StdAlum((sender.Control as Forms.StructureStandardAlumUI).getArgs()));
					this.ExpireSolution(true);
					break;
				case System.Windows.Forms.Keys.Cancel:
				case System.Windows.Forms.Keys.Escape:
					PersistentData.Clear();
					if (m_old_options != null)
						PersistentData.AppendRange(m_old_options);
					this.ExpireSolution(true);
					break;
			}
		}
	}
	/// <summary>
	/// Cold-formed counterpart of the other standard parameters, sharing their snapshot and
	/// key-handling flow.
	/// </summary>
	public class ParamStructStandardColdFormed : GH_PersistentParam<GH_StdColdFormed>
	{
		protected List<GH_StdColdFormed> m_old_options = new List<GH_StdColdFormed>();
		public ParamStructStandardColdFormed()
			: base(new GH_InstanceDescription("Standard Structure ColdFormed", "N", "Standard Structure ColdFormed", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

		public override Guid ComponentGuid => new Guid("{C946FECD-7981-4603-990F-5B7A82CCEF17}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeRestraint;
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			System.Windows.Forms.ToolStripMenuItem Item = new System.Windows.Forms.ToolStripMenuItem("ColdFormed");
			Forms.StructureStandardColdFormedUI m_ui_lopts = new Forms.StructureStandardColdFormedUI();
			// A single stored value seeds the control; otherwise it opens on STEEL.
			if (PersistentData.DataCount == 1)
				m_ui_lopts.setArgs(PersistentData.get_FirstItem(true).Value);
			else
				m_ui_lopts.setArgs(SapMaterial.SapMaterialStdColdFormed.STEEL);
			m_old_options = new List<GH_StdColdFormed>();
			foreach (GH_StdColdFormed s in PersistentData)
				m_old_options.Add(s);
			GH_DocumentObject.Menu_AppendCustomItem(Item.DropDown, m_ui_lopts, Menu_LoftOptionsKeyDown);
			Item.DropDownClosed += Menu_LoftOptionsClosed;
			// Renews the snapshot on every opening; the closing handler empties it again.
			Item.DropDownOpening += (sd, ev) =>
			{
				m_old_options = new List<GH_StdColdFormed>();
				foreach (GH_StdColdFormed o in PersistentData)
					m_old_options.Add(o);
			};

			return Item;
		}

		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			m_old_options.Clear();
		}

		protected override GH_GetterResult Prompt_Plural(ref List<GH_StdColdFormed> values)
		{
			return GH_GetterResult.accept;
		}
		/// <summary>
		/// Assigns a default cold-formed value and returns cancel, reporting the prompt as
		/// abandoned.
		/// </summary>
		protected override GH_GetterResult Prompt_Singular(ref GH_StdColdFormed value)
		{
			value = new GH_StdColdFormed();
			return GH_GetterResult.cancel;
		}

		/// <summary>
		/// Enter commits one value from the control; Cancel or Escape restores the snapshot; both
		/// re-solve downstream.
		/// </summary>
		protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.Enter:
					PersistentData.Clear();
					PersistentData.Append(new GH_StdColdFormed((sender.Control as Forms.StructureStandardColdFormedUI).getArgs()));
					this.ExpireSolution(true);
					break;
				case System.Windows.Forms.Keys.Cancel:
				case System.Windows.Forms.Keys.Escape:
					PersistentData.Clear();
					if (m_old_options != null)
						PersistentData.AppendRange(m_old_options);
					this.ExpireSolution(true);
					break;
			}
		}
	}
}
