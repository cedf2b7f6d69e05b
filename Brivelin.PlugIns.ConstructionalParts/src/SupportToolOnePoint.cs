/*
 * Places a support at a single clicked point and keeps a preview support for the cursor.
 * Subclasses set props and then call CreateCursor, which builds the preview and draws it in the
 * SupportCursor. The preview's properties are what the dialog edits. TransferPoint inserts a new
 * support, and OnDeactivate disposes the preview.
 */
using System;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyUtil;
using Brivelin.CyUtil.GUI;
using Brivelin.CyUtil.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts
{
	namespace Support
	{
		public class SupportToolOnePoint : ToolOnePoint
		{
			/// <summary>
			/// Preview support at the zero vector. It is null before CreateCursor and after
			/// deactivation.
			/// </summary>
			protected BaseSupport cursoringSupport;
			/// <summary>
			/// Defaults set by subclasses. They are used when the preview's properties hold no
			/// BaseSupportProperties.
			/// </summary>
			protected BaseSupportProperties props;

			/// <summary>
			/// Constructor.
			/// </summary>
	        public SupportToolOnePoint (Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
	            : base(doc, foil, undoText, null, exclusiveMode)
			{
				adjustAtObjectFlags = SnapOnObjectFlags.SHOWOBJECTSNAPGLYPH;
	            // A SupportCursor bound to this tool lets GetCursorHull reach the preview support.
	            this.cursor = new SupportCursor(this, CyCore.Cursors.CursorStandard.CursorType.GLYPH_POINT_WITH_PLUS);
			}

			public override BasePropertiesCollList Properties
			{
				get
				{
				    return cursoringSupport == null ? null : cursoringSupport.Properties; 
				}
			}

            protected internal BaseSupport CursoringSupport
            {
                get 
                {
                    return this.cursoringSupport;
                }
            }

	        protected override Result TransferPoint (Vector3 point)
			{
				base.TransferPoint (point);

				// Redrawing is suspended during insertion. The returned flag decides whether
				// finally turns it back on.
				bool redrawDocument = document.DisableAllViewMans (ViewManEnableToggleFlags.DOCUMENTVIEW);

				try
				{
					currentPoint += ToggleOffset;
					    
                    // With auto height, the height is the story's top level at the point, relative
                    // to the level of a BFoilAEC. A top of 3.0 on a foil at 0.5 gives 2.5.
                    if (props.AutoHeight)
                    {
                        BStory story = AECManager.GetStoryFromFoil (document, foil);
                        props.Height = story.LevelAtPos(new Vector2 (currentPoint), StoryLevelType.TOP, true);

                        BFoilAEC foilAEC = foil as BFoilAEC;

                        if (foilAEC != null)
                            props.Height = props.Height - foilAEC.Props.Level;
                    }
                        
                    // Prefers the properties edited on the preview, so dialog changes reach the
                    // inserted support.
                    BaseSupportProperties instanceProperties = Properties.GetTypedObject(typeof(BaseSupportProperties)) as BaseSupportProperties;
                    BaseSupport support = null;
                    
                    if (instanceProperties == null)
                        support = new BaseSupport(document, currentPoint, props);
                    else  
                        support = new BaseSupport(document, currentPoint, instanceProperties);
                    
                    document.Insert (support, foil, undoText);
				}
				catch (Exception ex)
				{
				    // Failures are logged and not rethrown, and FINISHEDWITHOUTFLUSH is still
				    // returned.
				    Logging.Log (this, ex);
				}

				finally
				{
					if (redrawDocument)
						document.EnableAllViewMans (true);
				}

				return Result.FINISHEDWITHOUTFLUSH;
			}

			public override void OnDeactivate (Result result)
			{
				base.OnDeactivate (result);
				
                if (this.cursoringSupport != null)
                {
                    this.cursoringSupport.Dispose();
                    this.cursoringSupport = null;
                }
			}

			public override void OnPropertiesChanged (int caseID, DialogEventArgs e)
			{
				if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					// Runs only on OK. The properties are applied first, so the toggle offsets
					// rebuilt next come from the new geometry.
					cursoringSupport.ApplyDataToObject (Properties, null);

				    base.ResetToggleOffsets ();
				    cursoringSupport.AddToggleOffsets (this.toggleOffsets, Modifications.ALL_GEOMETRY_MODIFICATIONS);

                    UpdateCursor ();
				}
			}

			protected void CreateCursor ()
			{
                // Requires props to be set, which is why subclasses call this last.
                this.cursoringSupport = new BaseSupport (document, Vector3.zeroVector, props);
				cursoringSupport.AddToggleOffsets (this.toggleOffsets, Modifications.ALL_GEOMETRY_MODIFICATIONS);

                UpdateCursor ();
			}

			protected void UpdateCursor()
			{
                SupportCursor cursorStd = this.Cursor as SupportCursor;

                if (cursorStd != null)
                {
                    cursorStd.TypeOfCursor = CyCore.Cursors.CursorStandard.CursorType.SINGLE_LINES;

                    // Old lines are cleared before each solid's face outlines are added, so a
                    // redraw replaces the drawing rather than adding to it.
                    cursorStd.Lines3DClear();
                    cursorStd.Cursor3D = cursoringSupport.GetVisualizationObject();
                    
				    foreach (CySolid.Solid solid in cursoringSupport.Solids)
                    {
                        Poly3ExList polys = solid.FacesPolys ();
                        cursorStd.Lines3DAddPolys (polys);
                    }
                }
			}
		}
	}
}
