/*
 * The kinds of load grouping: a plain group, a case or a combination.
 */
namespace ZenviNia.Ifc
{
	public enum IfcLoadGroupTypeEnum { LOAD_GROUP, LOAD_CASE, LOAD_COMBINATION }
}
