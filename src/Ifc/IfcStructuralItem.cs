using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcStructuralItem : IfcProduct, IfcStructuralActivityAssignmentSelect
	{
		// The number of the item in the model it came from, kept as its name.
		public int ID { get { int.TryParse(Name, out int id); return id; } }
		protected IfcStructuralItem() : base() { }
		protected IfcStructuralItem(IfcStructuralAnalysisModel sam, int id) : base(sam.Database)
		{
			if (id > 0)
				Name = id.ToString();
			mObjectPlacement = sam.SharedPlacement;
			sam.AddRelated(this);
		}
	}
}
