namespace ZenviNia.Structure.SAP { }
