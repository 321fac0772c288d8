// The model's node record is the analysis joint SapNode (SAPNode.cs) under the name its callers use.
global using NodeRecord = SapNode;
