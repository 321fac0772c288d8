/*
 * Holds the data of a section-library XML document as plain classes that XmlSerializer can read
 * and write. A CONTROL header carries the file identity and unit names, a SECTION_MATERIAL block
 * names one material per section family, and REBAR_SET and REBAR hold bar entries. Each class maps
 * to a root element of its own name in a shared namespace, and each public property maps to a
 * child element named after it unless an attribute renames it. The classes hold values only; their
 * one behaviour is CONTROL.convertCollection, which starts a SAPLibrarySections of standard
 * nature.
 */
namespace ZenviNia.TorraRen.LibrarySection
{
	/// <summary>
	/// Header of the library file. Its values stay strings as read, and nothing here parses
	/// LENGTH_UNITS or FORCE_UNITS into a unit type. The attributes make the class a non-nullable
	/// root element in the library namespace and let the debugger step over its members.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[global::System.SerializableAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.ComponentModel.DesignerCategoryAttribute("code")]
	[global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.csiamerica.com")]
	[global::System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.csiamerica.com", IsNullable = false)]
	public class CONTROL
	{
	
		/// <summary>
		/// Every backing field stays null until it is set or its element is read, so an absent
		/// element leaves it null.
		/// </summary>
		private string fILE_IDField;
	
		private string vERSIONField;
	
		private string dESCRIPTIONField;
	
		private string lENGTH_UNITSField;
	
		private string fORCE_UNITSField;
		
		public string FILE_ID {
			get {
				return this.fILE_IDField;
			}
			set {
				this.fILE_IDField = value;
			}
		}
		
		public string VERSION {
			get {
				return this.vERSIONField;
			}
			set {
				this.vERSIONField = value;
			}
		}
		
		public string DESCRIPTION {
			get {
				return this.dESCRIPTIONField;
			}
			set {
				this.dESCRIPTIONField = value;
			}
		}
		
		public string LENGTH_UNITS {
			get {
				return this.lENGTH_UNITSField;
			}
			set {
				this.lENGTH_UNITSField = value;
			}
		}
		
		public string FORCE_UNITS {
			get {
				return this.fORCE_UNITSField;
			}
			set {
				this.fORCE_UNITSField = value;
			}
		}

		/// <summary>
		/// Returns a new SAPLibrarySections with Nature.standard. None of this header's values are
		/// copied into it, and each call gives a separate object.
		/// </summary>
		public SAPLibrarySections convertCollection()
		{
			return new SAPLibrarySections(SAPLibrarySections.Nature.standard);
		}
	} 
	
	/// <summary>
	/// One material name per section shape family, all as strings; a shape whose element is absent
	/// keeps a null material.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[global::System.SerializableAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.ComponentModel.DesignerCategoryAttribute("code")]
	[global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.csiamerica.com")]
	[global::System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.csiamerica.com", IsNullable = false)]
	public class SECTION_MATERIAL
	{
	
		private string aLUMINUM_CHANNEL_MATERIALField;
	
		private string aLUMINUM_I_SECTION_MATERIALField;
	
		private string cOLDFORMED_C_SECTION_MATERIALField;
	
		private string cOLDFORMED_HAT_MATERIALField;
	
		private string cOLDFORMED_Z_SECTION_MATERIALField;
	
		private string cONCRETE_CIRCLE_MATERIALField;
	
		private string cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField;
	
		private string cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField;
	
		private string cONCRETE_L_SECTION_MATERIALField;
	
		private string cONCRETE_RECTANGLE_MATERIALField;

		private string cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField;
	
		private string cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField;
	
		private string cONCRETE_TEE_MATERIALField;
	
		private string cONCRETE_TRAPEZOID_MATERIALField;
	
		private string sTEEL_ANGLE_MATERIALField;
	
		private string sTEEL_BOX_MATERIALField;
	
		private string sTEEL_BOX_FILL_MATERIALField;
	
		private string sTEEL_CHANNEL_MATERIALField;
	
		private string sTEEL_DOUBLE_ANGLE_MATERIALField;
	
		private string sTEEL_DOUBLE_CHANNEL_MATERIALField;
	
		private string sTEEL_I_SECTION_MATERIALField;
	
		private string sTEEL_PIPE_MATERIALField;
	
		private string sTEEL_PIPE_FILL_MATERIALField;
	
		private string sTEEL_TEE_MATERIALField;
	
		private string jOIST_MATERIALField;
	
		private string gENERAL_MATERIALField;
	
		private string bUCKLING_RESTRAINED_BRACE_MATERIALField;
	
		private string cOREBRACE_BRB_MATERIALField;
		
		/// <summary>
		/// Each property maps to an element with its own name, so renaming a property changes the
		/// XML it reads and writes.
		/// </summary>
		public string ALUMINUM_CHANNEL_MATERIAL {
			get {
				return this.aLUMINUM_CHANNEL_MATERIALField;
			}
			set {
				this.aLUMINUM_CHANNEL_MATERIALField = value;
			}
		}
		
		public string ALUMINUM_I_SECTION_MATERIAL {
			get {
				return this.aLUMINUM_I_SECTION_MATERIALField;
			}
			set {
				this.aLUMINUM_I_SECTION_MATERIALField = value;
			}
		}
		
		public string COLDFORMED_C_SECTION_MATERIAL {
			get {
				return this.cOLDFORMED_C_SECTION_MATERIALField;
			}
			set {
				this.cOLDFORMED_C_SECTION_MATERIALField = value;
			}
		}
		
		public string COLDFORMED_HAT_MATERIAL {
			get {
				return this.cOLDFORMED_HAT_MATERIALField;
			}
			set {
				this.cOLDFORMED_HAT_MATERIALField = value;
			}
		}
		
		public string COLDFORMED_Z_SECTION_MATERIAL {
			get {
				return this.cOLDFORMED_Z_SECTION_MATERIALField;
			}
			set {
				this.cOLDFORMED_Z_SECTION_MATERIALField = value;
			}
		}
		
		public string CONCRETE_CIRCLE_MATERIAL {
			get {
				return this.cONCRETE_CIRCLE_MATERIALField;
			}
			set {
				this.cONCRETE_CIRCLE_MATERIALField = value;
			}
		}
		
		public string CONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIAL {
			get {
				return this.cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField;
			}
			set {
				this.cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField = value;
			}
		}
		
		public string CONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIAL {
			get {
				return this.cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField;
			}
			set {
				this.cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField = value;
			}
		}
		
		public string CONCRETE_L_SECTION_MATERIAL {
			get {
				return this.cONCRETE_L_SECTION_MATERIALField;
			}
			set {
				this.cONCRETE_L_SECTION_MATERIALField = value;
			}
		}
		
		public string CONCRETE_RECTANGLE_MATERIAL {
			get {
				return this.cONCRETE_RECTANGLE_MATERIALField;
			}
			set {
				this.cONCRETE_RECTANGLE_MATERIALField = value;
			}
		}
		
		public string CONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIAL {
			get {
				return this.cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField;
			}
			set {
				this.cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField = value;
			}
		}
		
		public string CONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIAL {
			get {
				return this.cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField;
			}
			set {
				this.cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField = value;
			}
		}
		
		public string CONCRETE_TEE_MATERIAL {
			get {
				return this.cONCRETE_TEE_MATERIALField;
			}
			set {
				this.cONCRETE_TEE_MATERIALField = value;
			}
		}
		
		public string CONCRETE_TRAPEZOID_MATERIAL {
			get {
				return this.cONCRETE_TRAPEZOID_MATERIALField;
			}
			set {
				this.cONCRETE_TRAPEZOID_MATERIALField = value;
			}
		}
		
		public string STEEL_ANGLE_MATERIAL {
			get {
				return this.sTEEL_ANGLE_MATERIALField;
			}
			set {
				this.sTEEL_ANGLE_MATERIALField = value;
			}
		}
		
		public string STEEL_BOX_MATERIAL {
			get {
				return this.sTEEL_BOX_MATERIALField;
			}
			set {
				this.sTEEL_BOX_MATERIALField = value;
			}
		}
		
		public string STEEL_BOX_FILL_MATERIAL {
			get {
				return this.sTEEL_BOX_FILL_MATERIALField;
			}
			set {
				this.sTEEL_BOX_FILL_MATERIALField = value;
			}
		}
		
		public string STEEL_CHANNEL_MATERIAL {
			get {
				return this.sTEEL_CHANNEL_MATERIALField;
			}
			set {
				this.sTEEL_CHANNEL_MATERIALField = value;
			}
		}
		
		public string STEEL_DOUBLE_ANGLE_MATERIAL {
			get {
				return this.sTEEL_DOUBLE_ANGLE_MATERIALField;
			}
			set {
				this.sTEEL_DOUBLE_ANGLE_MATERIALField = value;
			}
		}
		
		public string STEEL_DOUBLE_CHANNEL_MATERIAL {
			get {
				return this.sTEEL_DOUBLE_CHANNEL_MATERIALField;
			}
			set {
				this.sTEEL_DOUBLE_CHANNEL_MATERIALField = value;
			}
		}
		
		public string STEEL_I_SECTION_MATERIAL {
			get {
				return this.sTEEL_I_SECTION_MATERIALField;
			}
			set {
				this.sTEEL_I_SECTION_MATERIALField = value;
			}
		}
		
		public string STEEL_PIPE_MATERIAL {
			get {
				return this.sTEEL_PIPE_MATERIALField;
			}
			set {
				this.sTEEL_PIPE_MATERIALField = value;
			}
		}
		
		public string STEEL_PIPE_FILL_MATERIAL {
			get {
				return this.sTEEL_PIPE_FILL_MATERIALField;
			}
			set {
				this.sTEEL_PIPE_FILL_MATERIALField = value;
			}
		}
		
		public string STEEL_TEE_MATERIAL {
			get {
				return this.sTEEL_TEE_MATERIALField;
			}
			set {
				this.sTEEL_TEE_MATERIALField = value;
			}
		}
		
		public string JOIST_MATERIAL {
			get {
				return this.jOIST_MATERIALField;
			}
			set {
				this.jOIST_MATERIALField = value;
			}
		}
		
		public string GENERAL_MATERIAL {
			get {
				return this.gENERAL_MATERIALField;
			}
			set {
				this.gENERAL_MATERIALField = value;
			}
		}
		
		public string BUCKLING_RESTRAINED_BRACE_MATERIAL {
			get {
				return this.bUCKLING_RESTRAINED_BRACE_MATERIALField;
			}
			set {
				this.bUCKLING_RESTRAINED_BRACE_MATERIALField = value;
			}
		}
		
		public string COREBRACE_BRB_MATERIAL {
			get {
				return this.cOREBRACE_BRB_MATERIALField;
			}
			set {
				this.cOREBRACE_BRB_MATERIALField = value;
			}
		}
	} 
	
	/// <summary>
	/// A rebar set identified by LABEL alone.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[global::System.SerializableAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.ComponentModel.DesignerCategoryAttribute("code")]
	[global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.csiamerica.com")]
	[global::System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.csiamerica.com", IsNullable = false)]
	public class REBAR_SET
	{
	
		private string lABELField;
		
		public string LABEL {
			get {
				return this.lABELField;
			}
			set {
				this.lABELField = value;
			}
		}
	} 
	
	/// <summary>
	/// A single bar size: LABEL plus area and diameter.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[global::System.SerializableAttribute()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.ComponentModel.DesignerCategoryAttribute("code")]
	[global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.csiamerica.com")]
	[global::System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.csiamerica.com", IsNullable = false)]
	public class REBAR
	{
	
		private string lABELField;
	
		/// <summary>
		/// Area has no Specified partner, so it is always written and reads as 0 when its element
		/// is absent.
		/// </summary>
		private double areaField;
	
		private double diameterField;
	
		private bool diameterFieldSpecified;
		
		public string LABEL {
			get {
				return this.lABELField;
			}
			set {
				this.lABELField = value;
			}
		}
		
		/// <summary>
		/// Serialized as element A, not Area; an element named Area would not fill it.
		/// </summary>
		[global::System.Xml.Serialization.XmlElementAttribute("A")]
		public double Area {
			get {
				return this.areaField;
			}
			set {
				this.areaField = value;
			}
		}
		
		/// <summary>
		/// Serialized as element D and written only when DiameterSpecified is true.
		/// </summary>
		[global::System.Xml.Serialization.XmlElementAttribute("D")]
		public double Diameter {
			get {
				return this.diameterField;
			}
			set {
				this.diameterField = value;
			}
		}
		
		/// <summary>
		/// Follows XmlSerializer's Specified pattern: reading a D element sets this to true, and
		/// while it is false Diameter is left out on writing even if it holds a value. XmlIgnore
		/// keeps the flag itself out of the XML.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DiameterSpecified {
			get {
				return this.diameterFieldSpecified;
			}
			set {
				this.diameterFieldSpecified = value;
			}
		}
	}
}
