/*
 * Holds the settings of a plan child: its name, whether a frame is shown, the frame's line
 * properties, and two points P1 and P2. Serialization and the copy constructor carry all five.
 * CopyValuesTo transfers the name, the frame flag and the line properties, but not P1 or P2. The
 * class also supplies its dialog page and the same default-handling hooks as the 2D properties.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.SpecialSymbol;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
 [System.Serializable]
 public class PlanChildProperties: BaseProperties,ICyDialogPageProvider,ICyDialogDefaultsProvider
 {private string planChildName="";private bool showFrame=false;private LineProperties lineProps;protected Vector3 p1;protected Vector3 p2;public PlanChildProperties(): base(typeof(BPlanChild))
 {lineProps=new LineProperties();}public PlanChildProperties(PlanChildProperties source): base(source)
 {lineProps=new LineProperties(source.lineProps);showFrame=source.showFrame;planChildName=string.Copy(source.planChildName);this.p1=source.p1;this.p2=source.p2;
 }protected PlanChildProperties(SerializationInfo info,StreamingContext context): base(info,context)
 {this.p1=(Vector3)info.GetValue("P1",typeof(Vector3));this.p2=(Vector3)info.GetValue("P2",typeof(Vector3));
 // The line properties are restored as a whole object from the stream.
 lineProps=(LineProperties)info.GetValue("LineProps",typeof(LineProperties));showFrame=(bool)info.GetValue("ShowFrame",typeof(bool));
 planChildName=(string)info.GetValue("PlanChildName",typeof(string));
 }public override void GetObjectData(SerializationInfo info,StreamingContext context)
 {base.GetObjectData(info,context);info.AddValue("P1",this.p1,typeof(Vector3));info.AddValue("P2",this.p2,typeof(Vector3));info.AddValue("PlanChildName",planChildName,typeof(string));
 // The frame settings are written after the points and the name, under their own keys.
 info.AddValue("LineProps",lineProps);info.AddValue("ShowFrame",showFrame);
 }public Vector3 P1
 {get
 {return this.p1;}set
 {if(value!=null)
 {this.p1=value;
 }}}public Vector3 P2
 {get
 {return this.p2;}set
 {if(value!=null)
 {this.p2=value;
 }}}public LineProperties LineProps
 {get
 {return lineProps;}}public bool ShowFrame
 {get
 {return showFrame;}set
 {showFrame=value;
 }}public string PlanChildName
 {get
 {return planChildName;}set
 {if(value!=null)
 {planChildName=value;
 }}}public override void CopyValuesTo(CyDialogData destination)
 {if(destination==null)throw new BaseArgumentNullException("destination");
 // Copying onto itself does nothing.
 if(destination==this)return;
 PlanChildProperties target=destination as PlanChildProperties;
 // Any other destination type raises an exception before anything is copied.
 if(target==null)throw new BaseArgumentException("Parameter has not type 'PlanChildProperties'.","destination");
 // The line properties are copied into the target's existing LineProperties object, so the target
 // keeps its own instance. The name is copied as a new string.
 target.showFrame=this.showFrame;this.lineProps.CopyValuesTo(target.lineProps);target.planChildName=string.Copy(this.planChildName);
 }public bool AddDialogPages(CyDialogPageArgs args)
 {if(args==null)return false;
 PlanChildPropertiesPage page=new PlanChildPropertiesPage();
 // The page is bound to this object.
 page.SetDataReference(this);
 page.ListImage=ResourceHelper.LoadBitmap("imgPlanChildProperties32");
 page.TreeImage=ResourceHelper.LoadBitmap("imgPlanChildProperties16");
 // The page goes under the parent node when one is given, otherwise at the top level of the
 // container.
 if(args.ParentPageNode!=null)args.ParentPageNode.PageNodes.Add(page);else
 args.PageContainer.PageNodes.Add(page);
 return true;
 }public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
 {if(eventArgs.ConfigCategory==null)return false;
 // No defaults are read; a present configuration category just reports success.
 return true;
 }public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
 {CyConfigCategory configCategory=eventArgs.ConfigCategory;
 // Only persists pending configuration changes; returns false without a category.
 if(configCategory==null)return false;return configCategory.Configuration.PersistChanges();
 }public override object Clone()
 {return new PlanChildProperties(this);
 }}
}
