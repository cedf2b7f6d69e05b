/*
 * Turns each image in a batch into a small 3D scene file: a textured picture plane, optionally
 * given thickness by a back plane and four side strips. ExportFiles takes the file list from
 * GetImageFilenames and reads each image's aspect ratio. It then builds the scene with
 * CreateScene, writes it as a .cyg file in the target directory and disposes it, while a progress
 * dialog reports progress and can cancel. CreateScene places the planes through AddPlane, which
 * appends one quad with a new material and texture to a geometry node.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyUtil.Security;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.PlugIns.Converter;
using ResourceHelper = Brivelin.PlugIns.Converter.ResourceHelper;

namespace ImageExport
{
	internal partial class ImageSceneExporter
	{
		/// <summary>
		/// Set by the progress dialog's cancel button and checked after each file, so the file in
		/// progress is still written.
		/// </summary>
		bool bAbort=false;
		
		internal void ExportFiles(ExportSettings settings)
		{
			ArrayList arrFilenames = GetImageFilenames(settings);
			CyProgressDialog progress = new CyProgressDialog();
			progress.OverallMaximum=arrFilenames.Count;
			progress.ShowBothBars=false;
            progress.SetCancelButtonVisible();
			progress.CancelClicked+=new EventHandler(OnCancelClicked);
			progress.Show();

			// Trailing backslashes are removed so that the substring below keeps the separator.
			// With base C:\src, target D:\out and file C:\src\a\b.png, the folder becomes D:\out\a
			// and the output file D:\out\a\b.cyg.
			if(settings.CurrentDirectory.EndsWith("\\"))
				settings.CurrentDirectory = settings.CurrentDirectory.Remove(settings.CurrentDirectory.Length-1,1);
			if(settings.BaseDirectory.EndsWith("\\"))
				settings.BaseDirectory = settings.BaseDirectory.Remove(settings.BaseDirectory.Length-1,1);

			for(int i=0;i<arrFilenames.Count;i++)
			{
				string filename = (string)arrFilenames[i];
				Image img = Image.FromFile(filename);
				// Only the ratio of width to height is kept; for example, 1200x800 gives 1.5. The
				// image is disposed at once so the file is not held open.
				double ratio = (double)img.Width/(double)img.Height;
				img.Dispose();
				
				string title = Path.GetFileNameWithoutExtension(filename);

				progress.OverallText=string.Format(ResourceHelper.GetString("strCopyingFiles"),i+1,arrFilenames.Count);
				progress.SubText=filename;
				
				ISceneNode scene = CreateScene(settings,ratio,filename,title);
				
				string savePath;
				if(!settings.UseSubfolder)
				{

					savePath = Path.Combine(settings.CurrentDirectory,Path.GetFileNameWithoutExtension(filename));
				}
				else
				{
					// Each file's folder must start with BaseDirectory, since that many characters
					// are cut from its front.
					string name = Path.GetDirectoryName(filename);
					// Mirrors the source tree: the base directory part of the path is replaced by
					// the target directory.
					name = settings.CurrentDirectory + name.Substring(settings.BaseDirectory.Length);
					if(!Directory.Exists(name))
						Directory.CreateDirectory(name);
					// name is already rooted, so Path.Combine with the target directory returns it
					// unchanged.
					savePath = Path.Combine(Path.Combine(settings.CurrentDirectory,name),Path.GetFileNameWithoutExtension(filename));
				}
				
				savePath+=".cyg";
				SceneManager.WriteSceneNode(scene,savePath);
				SceneManager.DisposeSceneNode(scene);
				progress.OverallValue++;
				progress.BringToFront();
				if(bAbort)
					break;
			}
			progress.Close();
		}

		void OnCancelClicked(object sender,EventArgs e)
		{
			bAbort=true;
		}

		/// <summary>
		/// Builds a group named after the image. The width is Height times the ratio when
		/// UseAspectRatio is set, so Height 2 and ratio 1.5 give 3; otherwise it is the fixed
		/// Width. The picture lies in the x-z plane at y 0. With Depth 0 it is the only plane;
		/// otherwise a back plane at y = Depth and four side strips close the box.
		/// </summary>
		private static ISceneNode CreateScene(ExportSettings settings,double dRatio,string sImageFilename,string sImageTitle)
		{
			Vector3 vecStart = new Vector3();
			IGeometryNode[] nodesGeoPlane = new IGeometryNode[6];
			IGroupNode nodeGroup = SceneManager.CreateGroupNode();
			nodeGroup.Name=sImageTitle;

			for(int i=0;i<nodesGeoPlane.Length;i++)
			{
				nodesGeoPlane[i]=SceneManager.CreateGeometryNode();
			}

			double dWidth;
			if(settings.UseAspectRatio)
				dWidth=settings.Height * dRatio;
			else
				dWidth=settings.Width;
			// Starting at x = width with a negative width makes the front quad run from x = width
			// back to 0. This mirrors its u direction relative to the back plane, which is built
			// with a positive width.
			AddPlane(nodesGeoPlane[0],new Vector3(vecStart.x+dWidth, vecStart.y, vecStart.z),-dWidth,0,settings.Height,sImageFilename,sImageTitle);
			nodesGeoPlane[0].Parent=nodeGroup;
			if(settings.Depth==0)
			{
				if(settings.BothSided)
					nodesGeoPlane[0].Material.TwoSided=true;
			}
			else
			{
				Vector3 pos = new Vector3(vecStart.x, vecStart.y+settings.Depth, vecStart.z);
				string txture="";
				// The back plane shows the image only when BothSided is set.
				if(settings.BothSided)
					txture=sImageFilename;
				AddPlane(nodesGeoPlane[1], pos,dWidth,0,settings.Height,txture,sImageTitle);
				nodesGeoPlane[1].Parent=nodeGroup;

				// The bottom, top and two end strips are all appended to the same geometry node,
				// each call adding one face.
				AddPlane(nodesGeoPlane[2], vecStart,dWidth,settings.Depth,0,"",sImageTitle);
				pos = new Vector3(vecStart.x+dWidth, vecStart.y, vecStart.z+settings.Height);
				AddPlane(nodesGeoPlane[2], pos,-dWidth,settings.Depth,0,"",sImageTitle);
				pos = new Vector3(vecStart.x, vecStart.y,vecStart.z+settings.Height);
				AddPlane(nodesGeoPlane[2], pos,0,settings.Depth,-settings.Height,"",sImageTitle);
				pos = new Vector3(vecStart.x+dWidth, vecStart.y,vecStart.z);
				AddPlane(nodesGeoPlane[2], pos,0,settings.Depth,settings.Height,"",sImageTitle);
				nodesGeoPlane[2].Parent=nodeGroup;
			}
			return nodeGroup;
		}

		/// <summary>
		/// Appends four vertices with texture coordinates and one face to gNode. Which extent is
		/// zero picks the orientation: zero width gives a y-z quad, zero depth an x-z quad with u
		/// and v from 0 to 1, and otherwise an x-y quad at vPos.z. The strip cases use their
		/// lengths as texture coordinates. Each call assigns a new base material and loads the
		/// given texture into it.
		/// </summary>
		private static IGeometryNode AddPlane(IGeometryNode gNode,Vector3 vPos,double dWidth,double dDepth, double dHeight,string sftInageFile,string sImageTitle)
		{
			if(dWidth == 0)
			{
				gNode.AddVertex(vPos.x, vPos.y+dDepth, vPos.z, dDepth,0);
				gNode.AddVertex(vPos.x, vPos.y+dDepth, vPos.z+dHeight, dDepth,dHeight);
				gNode.AddVertex(vPos.x, vPos.y, vPos.z+dHeight, 0,dHeight);
				gNode.AddVertex(vPos.x, vPos.y, vPos.z, 0,0);
			}
			else if(dDepth==0)
			{
				gNode.AddVertex(vPos.x,				vPos.y,			vPos.z+dHeight,		1, 0);
				gNode.AddVertex(vPos.x+dWidth,	vPos.y,			vPos.z+dHeight,		0, 0);
				gNode.AddVertex(vPos.x+dWidth, vPos.y,			vPos.z,						0, 1);
				gNode.AddVertex(vPos.x		  , vPos.y,			vPos.z,						1, 1);
			}
			else
			{
				// left bottom
				gNode.AddVertex(vPos.x,				vPos.y+dDepth,	vPos.z,				0, dDepth);
				// right bottom
				gNode.AddVertex(vPos.x+dWidth,	vPos.y+dDepth,	vPos.z,				dWidth, dDepth);
				// right top
				gNode.AddVertex(vPos.x+dWidth, vPos.y,			vPos.z,				dWidth, 0);
				// left top
				gNode.AddVertex(vPos.x		  , vPos.y,			vPos.z,				0, 0);
			}
				
			gNode.Name=sImageTitle;
			gNode.Material=SceneManager.CreateBaseMaterial();
			gNode.AddFace();
			gNode.Material.BaseTexture=SceneManager.LoadTexture(sftInageFile);
			return gNode;
		}
	}
}
