/*
 * Pairs a quantity-survey node with the model object it describes, and is stored in a tree node's
 * Tag.
 */
using Brivelin.CyCore;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;

namespace ProjectTree
{
	class ProjectNodeTag
	{
		internal ProjectNodeTag(IQuantityNode qualityNode, IBaseObject baseObject)
		{
			QualNode = qualityNode;
			BaseObj = baseObject;
		}

		internal IQuantityNode     QualNode { get; set; }
		internal IBaseObject       BaseObj  { get; set; }
	}
}
