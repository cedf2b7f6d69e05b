/*
 * Represents an abstract CNC-machinable bar whose geometry comes from an NcNode "bough" stored in
 * its BarNcBaseProperties. ConstructSolidGeometry is the hub: it writes the cross section onto the
 * bough, has the node's tree produce solids, adds them to the element and can append an axis
 * cylinder. The data-applied, reference-reconstruction, paste and axis-move callbacks all lead
 * back into it. The box helpers give a placement matrix and size, used for mutation origins,
 * toggle offsets and the axis line. Manual-override flags on the properties choose line styling
 * and are set when a change should not be recomputed automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Standards.DIN18008;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CySolid;
using Brivelin.CyUtil;

using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix;

using DortaRo.Common.Tools;

namespace DortaRo.Elements.BarElements
{
    [Serializable()]
	public abstract class BarNcBaseElement : NcElement, IAECTreeElement, FenviVan.MelvaTix.Elements.IBarNcBaseElement
    {
		/// <summary>
		/// Not serialized, so it is null after deserialization until set again; Tool3D exposes it.
		/// </summary>
		[NonSerialized]
		public CadTool3dUniversal universalTool3D;
        /// <summary>
        /// Bit field read in ConstructSolidGeometry: bit 1 keeps the tree's solids out of the
        /// element, and bit 4 adds an axis cylinder.
        /// </summary>
        public int viewTypeFlags;

        public override abstract object Clone();
        public override abstract object CloneUndo();

		/// <summary>
		/// Not serialized; when non-null, ConstructSolidGeometry takes these solids as they are and
		/// skips the tree and the axis line.
		/// </summary>
		[NonSerialized]
		protected SolidObjCollection mExternResultObjs;

		/// <summary>
		/// When true, IsManualPossible returns true no matter what the manual flags hold.
		/// </summary>
		internal bool aho;

        public abstract double CrossSectionHeight { get; }

        public abstract double CrossSectionWidth { get; }

        /// <summary>
        /// Properties go into objectProps first, because the later material calls and
        /// NcBaseProperties look them up there.
        /// </summary>
        public BarNcBaseElement(Document doc, AECProperties properties, bool cloneVisuMat) : base(doc)
		{
			aho = false;
			viewTypeFlags = 0;

			if (properties != null)
			{
				objectProps.Add(properties);

				if (cloneVisuMat)
				{
					properties.Materials.CloneOrInstantiateVisuMaterials();
				}

				// With an existing but empty visualization list, each material's visual index is
				// reset before UpdateVisuMaterials fills the list; the cast throws if a material
				// is not an AECMaterial.
				if (visualizationMaterials != null && visualizationMaterials.Count < 1)
				{
					foreach (IAECMaterial material in properties.Materials)
					{
						((AECMaterial)material).ResetVisuMaterialIndex();
					}
				}

				properties.Materials.UpdateVisuMaterials(visualizationMaterials);
			}
        }

        public BarNcBaseElement(BarNcBaseElement src) : base(src)
        {
        }

        public BarNcBaseElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The version is set before the base writes its data, so it is stored with this object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.ObjectVersion = 3;
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// The node lives in the properties object, not in the element, so clones and serialization
        /// carry it with the properties; reading it can trigger the properties fallback in
        /// NcBaseProperties.
        /// </summary>
        public override NcNode Bough
        {
                      get
            {
                return NcBaseProperties.Bough;
            }
            set
            {
                NcBaseProperties.Bough = value;
            }
        }

        #region TreeInterfaces

        public override void InitDelegates(TreeMutationReason reason)
        {
            base.InitDelegates(reason);
        }

        /// <summary>
        /// A Branch mutation gets no update data; every other reason returns the element itself.
        /// </summary>
        public override object GetUpdateData(TreeMutationReason reason)
        {

            if (reason == TreeMutationReason.Branch)
            {
                return null;
            }
            else
            {
                return this;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first BarNcBaseProperties in the list, or null when the list is null or has
        /// none.
        /// </summary>
        BarNcBaseProperties GetBarNcBaseProperties(System.Collections.IList objectData)
        {
            if (objectData != null)
            {
                foreach (object obj in objectData)
                {
                    if (obj is BarNcBaseProperties)
                        return obj as BarNcBaseProperties;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks only the direct clients of srcNode, and removes at most the one "AutoCNC"
        /// attribute that Find returns from each client.
        /// </summary>
        internal static void RemoveAutoCNCAtts(NcNode srcNode)
        {
            foreach (NcBaseNode n in srcNode.Clients)
            {
                NcAttribute att = n.Attributes.Find("AutoCNC");
                if (att != null)
                {
                    n.Attributes.Remove(att);
                }
            }
        }

        protected override void OnApplyingData(ApplyingDataCancelEventArgs cancelEventArgs)
        {
            base.OnApplyingData(cancelEventArgs);

            //bei Preview3D nicht abfragen, da hier id's übergeben werden, welche nicht im
            //document vorhanden sind!
            if (NcBaseProperties.Preview3D != null)
                return;

            BarNcBaseProperties src = GetBarNcBaseProperties(cancelEventArgs.DataObjects);
            BarNcBaseProperties dst = GetBarNcBaseProperties(objectProps);

            if (src == null || dst == null)
                return;

            // A different client count means the incoming data has added or dropped machining
            // nodes, so both the incoming and the current properties are marked manual for Line
            // and AxisView.
            if ((src.Bough.Clients.Count != dst.Bough.Clients.Count))
            {
                src.SetManuelFlag(ComponentManuelFlags.Line);
                src.SetManuelFlag(ComponentManuelFlags.AxisView);

                dst.SetManuelFlag(ComponentManuelFlags.Line);
                dst.SetManuelFlag(ComponentManuelFlags.AxisView);
            }
        }

        /// <summary>
        /// Materials are refreshed first so that any geometry rebuilt below uses the current visual
        /// material indices.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);


            AECProperties prop = GetAECProperties;
            if (prop != null)
            {
                prop.Materials.UpdateVisuMaterials(visualizationMaterials);
            }

            // With no dialog information, the geometry and visual object are fully rebuilt.
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();
                visualizationObject = CreateVisualizationObject();
                return;
            }

            switch (eventArgs.EventArgs.Reason)
            {
                // Edited values only restyle the existing scene nodes, without a geometry rebuild;
                // reasons other than these two do nothing.
                case DialogChangeReason.ModifiedValues:
                    SetShaderParams();
                    break;
                case DialogChangeReason.Creation:
                    ConstructSolidGeometry();
                    visualizationObject = CreateVisualizationObject();
                    break;
                default:
                    break;
            }
        }

        public override void OnReconstructReferences()
        {
            try
            {
                base.OnReconstructReferences();
                AECProperties prop = GetAECProperties;
                if (prop != null)
                {
                    prop.Materials.UpdateVisuMaterials(visualizationMaterials);
                }

                // The bough is inserted under the root of a new tree and replaced by the node
                // InsertBough returns, so the element keeps the node that now belongs to that
                // tree.
                if (Bough != null)
                {
                    NcTree tree = new NcTree();
                    Bough = tree.Root.InsertBough(Bough);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// The base reconstruction runs first, then the bar solids are rebuilt from the bough.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            ConstructSolidGeometry();
        }

        /// <summary>
        /// Move, Copy, the affine changes (rotate, scale, mirror, shear) and XYZ or origin changes
        /// are allowed, alone or combined; any other request returns false.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.Move))
            {
                return true;
            }

            if (FlagSet.AnyFlagsSet(modification, Modifications.Copy))
            {
                return true;
            }

            if (FlagSet.AnyFlagsSet(modification, Modifications.Rotate | Modifications.Scale | Modifications.Mirror | Modifications.Shear))
            {
                return true;
            }

            if (FlagSet.AnyFlagsSet(modification, Modifications.ChangeXYZ | Modifications.ChangeOrigin))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Prefers the box origin; without box parameters it uses the bough matrix origin, and
        /// after an exception a default-constructed Vector3.
        /// </summary>
        public override Vector3 GetMutationOrigin(Modifications modification)
        {
            try
            {
                Matrix34 matrix; Vector3 boxSize;
                if (GetBoxParameter(out matrix, out boxSize))
                {
                    return matrix.Origin;
                }
                return this.Bough.Matrix.Origin;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return new Vector3();
            }
        }

        /// <summary>
        /// When box parameters exist, the list is replaced by a single default-constructed vector;
        /// otherwise it is left unchanged and false is returned.
        /// </summary>
        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            Matrix34 matrix; Vector3 boxSize;
            if (GetBoxParameter(out matrix, out boxSize))
            {
                toggleOffsets.Clear();
                toggleOffsets.Add(new Vector3());
                return true;
            }

            return false;
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            try
            {
                // Nothing is drawn until solids exist, so a bar whose geometry has not been built
                // yet gives no 2D output.
                if (solids == null)
                    return;
                if (solids.Count < 1)
                    return;

                if (viewMan is ViewManTopView)
                {
                    // Bars with a manual Line flag are drawn with thin royal-blue lines; others
                    // use default line properties.
                    bool isManuel = NcBaseProperties.IsManuel(ComponentManuelFlags.Line);

                    LineProperties lineProp = null;
                    if (isManuel)
                    {
                        lineProp = new LineProperties(0.25f, Color.RoyalBlue);
                    }
                    else
                    {
                        lineProp = new LineProperties();
                    }

                    foreach (Solid oneSolid in solids)
                    {
                        // Every face polygon of every solid is drawn, skipping polygons with no
                        // contours.
                        foreach (Poly3Ex poly in oneSolid.FacesPolys())
                        {
                            if (poly.Contours.Count < 1)
                                continue;

                            viewMan.InsertPoly3Ex(this, poly, lineProp, new HatchFillProperties(),
                                                    V2DObjectBehaviorFlags.Clippable | V2DObjectBehaviorFlags.Clipping | V2DObjectBehaviorFlags.OutlinePoints);
                        }
                    }
                    return;
                }
                else if (viewMan is ViewManSection)
                {
                    // Same test as NcBaseProperties.IsManuel, made directly on the ManuelStatus
                    // bits.
                    bool isManuel = FlagSet.AnyFlagsSet(NcBaseProperties.ManuelStatus, (int)ComponentManuelFlags.Line);

                    //send preview - event
                    AECEventArgs ee = new AECEventArgs(viewMan, eAECEventArgsDescription.eAECEventView2DGetLineType);
                    // A listener may supply LineProperties in returnedData; those then override
                    // the manual/default choice below.
                    AECEvents.FireOnLineStyleChangeBaseObject(this, ee);

                    if (ee.returnedData is LineProperties)
                    {
                        LineProperties lp = ee.returnedData as LineProperties;
                        InsertSolid2DRep(viewMan, lp, HatchFillProperties.Default);
                    }
                    else
                    {
                        LineProperties lineProp = null;
                        if (isManuel)
                        {
                            lineProp = new LineProperties(0.25f, Color.RoyalBlue);
                        }
                        else
                        {
                            lineProp = new LineProperties();
                        }
                        this.InsertSolid2DRep(viewMan, lineProp, HatchFillProperties.Default);
                    }
                }
                else
                {
                    // Views other than top and section views use the base representation.
                    base.Insert2DRep(viewMan);
                }

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            try
            {
                base.Insert3DRep(viewMan);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        public override ISceneNode GetVisualizationObject()
        {

            // A hidden bar gets an empty group node with its GUID, so it stays selectable and is
            // locked against disposal; this node also replaces the stored visualization object.
            if (this.IsHide)
            {
                var node = SceneManager.CreateGroupNode() as IGroupNode;
                node.GUID = this.ObjectGuid;
                visualizationObject = node;
                node.Selectable = true;
                node.LockDispose = true;
                return node;
            }
            else
            {
                base.GetVisualizationObject();
                return visualizationObject;
            }
        }

        /// <summary>
        /// Removal, rebuild and reinsertion run in this order so the views drop the old
        /// representation before the new solids are shown.
        /// </summary>
        public void CreateBarNcBaseElementViewObject()
        {
            try
            {
                this.Document.ViewManRemove(this, true);
                this.ConstructSolidGeometry();
                this.Document.ViewManInsert(this, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        public override object GetRebuildElement(object sender, TreeMutationReason reason)
        {
            return base.GetRebuildElement(sender, reason);
        }

        /// <summary>
        /// A pasted bar keeps its pasted location because its position is marked manual.
        /// </summary>
        public override void OnPastedObject(CopyObjectsEventArgs eventArgs)
        {
            base.OnPastedObject(eventArgs);
            SetManuel(ComponentManuelFlags.Position);
        }

        public override void ConstructSolidGeometry()
        {
            try
            {
                // The old scene node and solids are discarded first; if the properties are
                // missing, the method returns with the element empty.
                if (visualizationObject != null)
                {
                    DisposeVisualizationObject(false);
                }
                ClearSolidGeometry();

                AECProperties prop = GetAECProperties;
                if (prop == null)
                {
                    return;
                }

                // Takes the visual index of the first material, or -1 when there are no materials.
                int matID = -1;
                if (prop.Materials.Count > 0)
                {
                    matID = prop.Materials[0].VisuMaterialIndex;
                }

                if (mExternResultObjs != null)
                {
                    foreach (SolidObj s in mExternResultObjs)
                    {
                        Solid acut = s.mCySolid;
                        solids.Add(acut);
                    }
                    return;
                }

                // A bough that has no parent tree is attached to a new tree's root, because
                // CreateSolids runs on a tree.
                NcTree tree = Bough.GetParentTree() as NcTree;
                if (tree == null)
                {
                    tree = new global::Brivelin.CyNcStruct.NcTree();
                    Bough = tree.Root.AddClient(Bough);
                }
                NcNode current = Bough;

                //add attribut for graphical 2d / 3d
                current.MaterialID = matID;
                // Width and height are written onto the node before CreateSolids so that the
                // generated solids use the current cross section.
                current.Parameter.Set(new NcPara("WY", CrossSectionWidth));
                current.Parameter.Set(new NcPara("HZ", CrossSectionHeight));

                //create and get result solids
                var resultObjs = tree.CreateSolids(null);
                // Unless bit 1 is set, each result solid gets the inverse of its matrix as texture
                // matrix, and the results are then announced through the create-box event.
                if (!FlagSet.AnyFlagsSet(viewTypeFlags, 1) && resultObjs != null)
                {
                    foreach (SolidObj so in resultObjs)
                    {
                        Solid acut = so.mCySolid;
                        acut.TextureMatrixInverted = Matrix34.Invert(so.mMatrix);
                        solids.Add(acut);
                    }

                   AECEvents.FireOnCreateBoxElement(this, new AECEventArgs(resultObjs));
                }

                // The axis radius is the smaller of 0.01 and a third of the smaller cross-section
                // side: for 0.10 by 0.20 that is min(0.01, 0.033) = 0.01, and for 0.024 by 0.05 it
                // is 0.008.
                if (FlagSet.AnyFlagsSet(viewTypeFlags, 4))
                {
                    Matrix34 matrix = null;
                    Vector3 boxSize = null;
                    GetBoxParameter(out matrix, out boxSize);
                    double before = Util.Min(CrossSectionWidth, CrossSectionHeight);
                    double radius = Util.Min(.01d, ((before) / 3));

                    Solid axisLine = new Solid();
                    // The cylinder is 0.02 longer than the bar and is moved back by 0.01 before
                    // rotating, so it sticks out 0.01 past each end once the box matrix is
                    // applied.
                    axisLine.Cylinder(radius, boxSize.x + 0.02d);
                    axisLine.Translate(0, 0, -0.01d);
                    axisLine.Rotate(0, -Math.PI / 2, 0);
                    axisLine.Transform(new Matrix4(matrix));

                    solids.Add(axisLine);
                }

                NcElementUtils.MarkCollapsedElements(this);


            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Reads the flags of the first ComponentBaseProperties; false when there is none or when
        /// an exception occurs.
        /// </summary>
        public bool IsManuel(ComponentManuelFlags flag)
        {
            try
            {
                ComponentBaseProperties baseProp = null;
                foreach (BaseProperties bProp in Properties)
                {
                    baseProp = bProp as ComponentBaseProperties;
                    if (baseProp != null)
                        break;
                }

                if (baseProp != null)
                {
                    if (FlagSet.AnyFlagsSet(baseProp.ManuelStatus, (int)flag))
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works only when the bough's first solid is a SolidBrick; the matrix and size then come
        /// from a minimum reference page of the bough, and an exception (an empty solid list
        /// included) is logged and gives false.
        /// </summary>
        bool GetBoxSize(ref Matrix34 matrix, ref Vector3 boxSize)
        {
            NcPage actPage;

            try
            {
                if (!(this.Bough.Solids[0] is SolidBrick))
                    return false;

                actPage = new NcPage(this.Bough, global::Brivelin.CyNcStruct.eRefPageTyp.RP_Minimum, true);

                matrix = actPage.matrix;

                boxSize = new Vector3(actPage.sizeX, actPage.sizeY, actPage.sizeZ);

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Falls back to a clone of the bough matrix with size (LX parameter, width, height); the
        /// result is true only if that clone is a Matrix34.
        /// </summary>
        public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize)
        {
            matrix = null;
            boxSize = null;
            try
            {
                if (this.GetBoxSize(ref matrix, ref boxSize))
                    return true;


                matrix = this.Bough.Matrix.Clone() as Matrix34;
                boxSize = new Vector3(this.Bough.GetParaDouble("LX"), CrossSectionWidth, CrossSectionHeight);


                return matrix != null;

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Compares refPoint with the box origin and with the point that MultPointX gives for the
        /// bar length: with origin (0,0,0), length 4 and refPoint (1,0,0), the distances are 1 and
        /// 3, so onBegin becomes true; equal distances give false. onBegin is left unchanged when
        /// false is returned.
        /// </summary>
        public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize, Vector3 refPoint, ref bool onBegin)
        {
            if (GetBoxParameter(out matrix, out boxSize) == false)
                return false;

            if (refPoint == null)
                return false;

            var distBegin = refPoint.GetDistanceTo(matrix.Origin);
            var distEnd = refPoint.GetDistanceTo(matrix.MultPointX(boxSize.x));

            onBegin = distBegin < distEnd;

            return true;
        }

        /// <summary>
        /// Only nodes whose type lies between BAR_OFFSET and SUPPORT_NOT_USED_9998 give a size; any
        /// other type or an exception gives null.
        /// </summary>
        public Vector3 GetBBoxSize()
        {
            try
            {
                NcNode actNode = Bough;

                if (actNode.Typ >= (int)NcTyp.BAR_OFFSET &&
                    actNode.Typ <= (int)NcTyp.SUPPORT_NOT_USED_9998)
                {
                    Vector3 min = null;
                    Vector3 max = null;
                    Matrix34 mat = null;

                    // The local box is taken from the solids only when the node has no
                    // SolidObject.
                    bool workWithSolids = actNode.SolidObject == null;

                    if (actNode.BeamGetLocalBox(workWithSolids, out min, out max, out mat))
                    {
                        return max - min;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the direct clients whose type lies in 0..9999, both ends included, or null after
        /// an exception.
        /// </summary>
        public List<NcNode> GetCncOperationList()
        {
            try
            {
                List<NcNode> nodeList = new List<NcNode>();
                foreach (NcNode child in Bough.Clients)
                {
                    if (child.Typ >= 0 &&
                        child.Typ <= 9999)
			        {
			            nodeList.Add(child);
			        }
                }
                return nodeList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only a successful axis move rebuilds the solids and marks the line as manual, so later
        /// automatic updates leave the new axis in place.
        /// </summary>
        public bool MoveAxis(int refPoint)
        {
            bool bRet = MoveAxis(this.Bough, refPoint);

            if (bRet)
            {
                ConstructSolidGeometry();
                SetManuel(ComponentManuelFlags.Line);
            }

            return bRet;
        }


        public Matrix34 GetMatrixFromAxis(Vector3 axP1, Vector3 axP2)
        {
            return Matrix34.FromTwoPoints(axP1, axP2);
        }

        /// <summary>
        /// Without the override, it follows the Line manual flag; setting false goes back to
        /// following that flag.
        /// </summary>
        public virtual bool IsManualPossible
        {
            get
            {
                if (!aho)
                {
                    if (IsManuel(ComponentManuelFlags.Line))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return aho;
                }
            }
            set
            {
                aho = value;
            }
        }
		

        /// <summary>
        /// Tries the first entry first, then scans the list; if none is found, a warning is logged
        /// and a BarBaseProperties for the runtime type is added, so later calls find it.
        /// </summary>
        public BarNcBaseProperties NcBaseProperties
        {
            get
            {
                BarNcBaseProperties prop = this.Properties[0] as BarNcBaseProperties;
                if (prop != null)
                {
                    return prop;
                }
                else
                {
                    foreach (BaseProperties bProp in this.Properties)
                    {
                        prop = bProp as BarNcBaseProperties;
                        if (prop != null)
                        {
                            return prop;
                        }
                    }
                }
                Logging.Log(this, "Grrr", LoggingType.Warning);
                Type type = base.GetType();
                prop = new BarBaseProperties(type, 0, true);
                Properties.Add(prop);
                return prop;
            }
        }

        /// <summary>
        /// Unlike NcBaseProperties, this lookup never creates properties and can return null.
        /// </summary>
        public IBarNcBaseProperties IBarNcBaseProperties { get { return this.objectProps.GetTypedObject(typeof(BarNcBaseProperties)) as IBarNcBaseProperties; } }

        public Tool Tool3D { get { return universalTool3D; } }

        /// <summary>
        /// Width and height are multiplied by 100 and rounded to whole numbers: width 0.12 and
        /// height 0.24 give "Name 12/24".
        /// </summary>
        public override string ItemDescription
        {
            get
            {
                return NcBaseProperties.Name + " " + string.Format("{0:0}", NcBaseProperties.Width * 100) + "/" +
                             string.Format("{0:0}", NcBaseProperties.Height * 100);
            }
        }
        
        #region PreView
        private void SetShaderParams()
        {
            if (visualizationObject == null)
            {
                return;
            }
            SetSelfAndChildNodeMaterialAndTex(visualizationObject);
        }
        /// <summary>
        /// Copies material and texture transform only for indices inside the visualization list,
        /// then recurses into the children; an exception in a child is caught inside that child's
        /// call, so the parent goes on with the next child.
        /// </summary>
        private void SetSelfAndChildNodeMaterialAndTex(ISceneNode node)
        {
            try
            {
                if (node == null)
                {
                    return;
                }
                if (node.SolidMaterialIndex >= 0 && node.SolidMaterialIndex < visualizationMaterials.Count)
                {
                    node.Material.CopyFrom(visualizationMaterials[node.SolidMaterialIndex], false);
                    node.TextureTransform.CopyValuesFrom(NcBaseProperties.TextureTransform);
                }
                for (int i = 0; i < node.ChildCount; i++)
                {
                    SetSelfAndChildNodeMaterialAndTex(node.GetChild(i));
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        #endregion

    }
}
