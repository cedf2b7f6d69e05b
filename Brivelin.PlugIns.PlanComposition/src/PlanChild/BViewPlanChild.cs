/*
 * A view foil that belongs to a plan child. It keeps AEC view properties out of its stored state:
 * they are stripped when the foil is loaded and held back while it is saved. Its name always reads
 * as empty, and it decides whether it is visible through the plan child's view map or through the
 * view map that owns it. When it is built from a reference foil, it clones that foil's
 * view-specific objects. It then relinks section texts, measure lines and measure texts from their
 * old parents to the cloned parents.
 */
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Text;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
 [System.Serializable]
 public class BViewPlanChild: Brivelin.CyCore.BView,Brivelin.CyCore.IFoilPlane
 {private BPlanChild planChild;public BViewPlanChild(Brivelin.CyCore.IView view,Brivelin.CyCore.Document doc,string name,Brivelin.CyCore.WorkingPlane workingPlane,Brivelin.CyCore.BView refViewFoil): base(view,doc,name,workingPlane)
 {if(refViewFoil!=null)CopyViewSpecificObjects(refViewFoil);}public BViewPlanChild(BViewPlanChild source): base(source)
 {}protected BViewPlanChild(SerializationInfo info,StreamingContext context): base(info,context)
 {Brivelin.CyAEC.ViewAECProperties aecProps=this.objectProps.GetTypedObject(typeof(Brivelin.CyAEC.ViewAECProperties))as Brivelin.CyAEC.ViewAECProperties;
 // Lookups repeat until none is found, so every ViewAECProperties entry is removed, not just the
 // first.
 while(aecProps!=null)
 {this.objectProps.Remove(aecProps);aecProps=this.objectProps.GetTypedObject(typeof(Brivelin.CyAEC.ViewAECProperties))as Brivelin.CyAEC.ViewAECProperties;
 }}public override string ViewName
 {get{return"";}set
 {}}internal BPlanChild PlanChild
 {get
 {return planChild;}set
 {planChild=value;
 }}public override object Clone()
 {BViewPlanChild result=new BViewPlanChild(this);
 // The copy gets a freshly generated object GUID, so it has its own identity within the document.
 result.objectGuid=System.Guid.NewGuid();return result;
 }public override void OnDeserializationFinished()
 {base.OnDeserializationFinished();this.view=this.Document.Views[viewGuid];
 }public override void GetObjectData(SerializationInfo info,StreamingContext context)
 {Brivelin.CyAEC.ViewAECProperties aecProps=this.Properties.GetTypedObject(typeof(Brivelin.CyAEC.ViewAECProperties))as Brivelin.CyAEC.ViewAECProperties;
 // The AEC properties are taken out before the base writes its data, so they are not serialized.
 if(aecProps!=null)
 {this.Properties.Remove(aecProps);
 }base.GetObjectData(info,context);
 // They are put back afterwards. The DataIndex read beforehand is written back after the Add, so
 // the entry keeps the index it had.
 if(aecProps!=null)
 {int dataIndex=((Brivelin.CyGUI.Base.CyDialogData)aecProps).DataIndex;this.Properties.Add(aecProps);
 ((Brivelin.CyGUI.Base.CyDialogData)aecProps).DataIndex=dataIndex;
 }}public override bool IsVisibleIn(ViewMan viewMan)
 {if(viewMan==null)return false;
 // Once the plan child has a view map child, only that map's ViewMan counts, compared by
 // reference. The other checks below are not reached.
 if(this.PlanChild!=null&&this.PlanChild.ViewMapChild!=null)
 {if(this.PlanChild.ViewMapChild.ViewMan==viewMan)return true;return false;
 }if(this.View==null)return false;
 // Under a child-foil view map, the foil is visible when the given manager contains that map.
 if(this.View.ViewMap is ChildFoilViewMap)return viewMan.Contains(view.ViewMap);
 // Under a plan view map, the plan's objects are searched for the BPlanChild whose childFoil is
 // this foil. Without a match the result is false.
 if(this.View.ViewMap is Brivelin.PlugIns.PlanComposition.Plan.ViewMapPlan)
 {Brivelin.PlugIns.PlanComposition.Plan.BViewPlan viewFoil=this.View.ViewMap.ViewFoil as Brivelin.PlugIns.PlanComposition.Plan.BViewPlan;
 if(viewFoil!=null)
 {foreach(Brivelin.CyCore.IBaseObject bo in viewFoil.BaseObjectList)
 {BPlanChild plc=bo as BPlanChild;
 // The first matching plan child decides, through whether the manager contains its view map child.
 if(plc!=null&&plc.childFoil==this)return viewMan.Contains(plc.ViewMapChild);
 }}return false;
 }return false;
 }public override System.Drawing.Image CreateTreeImage()
 {return ResourceHelper.LoadBitmap("imgPlan");
 }internal void AssignView(Brivelin.CyCore.IView view)
 {if(view==null)
 {throw new Brivelin.CyUtil.BaseArgumentNullException("view");
 }if(view.ViewGuid!=viewGuid)
 {throw new Brivelin.CyUtil.BaseInvalidOperationException("view cannot be assigned. ViewGuid mismatch!");
 }this.view=view;
 }private void CopyViewSpecificObjects(BView viewFoil)
 {if(viewFoil==null)return;
 // Maps each source object to its clone, so the second pass can find the new parent of a relinked
 // object.
 System.Collections.Hashtable copies=new System.Collections.Hashtable();
 foreach(Brivelin.CyCore.IBaseObject baseFoil in viewFoil.BaseObjectList)
 {BaseObject bo=(BaseObject)baseFoil;
 // Only view-specific objects are cloned. A clone that throws is logged as a warning and skipped,
 // and the loop moves on to the remaining objects.
 if(bo!=null&&bo.IsViewSpecific)
 {try
 {BaseObject baseChild=(BaseObject)bo.Clone();
 if(baseChild!=null)
 {AddBaseObject(baseChild);
 copies[bo]=baseChild;
 BChildText childText=baseChild as BChildText;
 // The cloned child text takes the source's Parent, which still points into the reference foil
 // until the pass below remaps it.
 if(childText!=null)childText.Parent=((BChildText)bo).Parent;
 }}catch(System.Exception e)
 {Brivelin.CyUtil.Logging.Log(this,"CopyViewspecificObjects",e.Message,Brivelin.CyUtil.LoggingType.Warning);
 }}}foreach(Brivelin.CyCore.IBaseObject boChild in baseObjectList)
 {BaseObject bo=(BaseObject)boChild;
 // Second pass: parents still point into the reference foil. They are remapped to their copies, and
 // a parent without a copy is kept.
 BSectionText sectText=bo as BSectionText;
 if(sectText!=null)
 {BaseObject parent=((BChildText)sectText).Parent;
 // Each copy is found through the source-to-copy map filled in the first pass.
 if(parent!=null&&copies.ContainsKey(parent))
 {((BChildText)sectText).Parent=(BaseObject)copies[parent];
 }}else
 {BMeasureLine measLine=bo as BMeasureLine;
 // A measure line is attached to its cloned parent and added to that measure's Lines. If the
 // parent has no copy, or the copy is not a BMeasure, the line is left unchanged.
 if(measLine!=null)
 {BaseObject parent=measLine.Parent as BaseObject;
 if(parent!=null&&copies.ContainsKey(parent))
 {BMeasure measure=copies[parent]as BMeasure;
 if(measure!=null)
 {measLine.SetParent(measure);measure.Lines.Add(measLine);
 }}}else
 {BMeasureText textMeas=bo as BMeasureText;
 // A measure text is remapped the same way as a section text.
 if(textMeas!=null)
 {BaseObject parent=((BChildText)textMeas).Parent;
 if(parent!=null&&copies.ContainsKey(parent))
 {((BChildText)textMeas).Parent=(BaseObject)copies[parent];
 }}}}}}public Brivelin.CyMath.Plane ChildViewPlane
 {get
 {if(this.PlanChild!=null)
 {ViewMan2D man2D=this.PlanChild.childViewManager as ViewMan2D;if(man2D==null)return new Brivelin.CyMath.Plane();return man2D.ViewPlane;
 }return new Brivelin.CyMath.Plane();
 }}}
}
