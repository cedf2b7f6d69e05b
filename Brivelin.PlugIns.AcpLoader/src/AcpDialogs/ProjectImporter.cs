/*
 * Rebuilds a chunked project file, read through the AcpChunkFile base, as model objects in a
 * document: buildings, stories and walls first, then per building roofs, dormers, stairs,
 * ceilings, holes, supports, chimneys, bearers, guides, texts, openings and placed objects, plus
 * textures and room labels. Most imports locate a chunk at a base code plus buildingIndex * 16 and
 * walk its size-prefixed records. After each record they seek from the record start, so a partly
 * read record cannot misalign the next. Context resolves stories and foils by stored id and
 * gathers warnings, textures, objects and the post-process count. Holes need ceilings, openings
 * need walls, dormers need roofs and room labels need walls.
 */
#region "Namespaces"

using AcpImport;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.AcpLoader;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

#endregion

namespace AcpDialogs
{
    /// <summary>
    /// Callers set Context, and ProgressDialog if progress should be shown, before calling the
    /// import methods; most of them return false at once while Context is null. Each method opens
    /// its chunk reader itself and closes the chunk in a finally block, so methods can be called
    /// one after another on the same instance.
    /// </summary>
    internal class ProjectImporter : AcpChunkFile
    {
        /// <summary>
        /// Used twice: texture names containing it are dropped in LoadTextures, and in
        /// CreateOpening symbol file names have it replaced by CygExtension before the path is
        /// built.
        /// </summary>
        private const string AcoExtension = ".aco";
        private const string CygExtension = ".cyg";
        /// <summary>
        /// Combined with the lower-cased symbol file name in CreateOpening; when the combined path
        /// counts as relative it is resolved against the default paths of the window or roof-window
        /// symbol category.
        /// </summary>
        private const string CadvillaFolder = "*\\cadvilla\\";
        /// <summary>
        /// Lower bound for window construction heights in CreateOpening: a construction read as 0.1
        /// is raised to 0.25 before SetupConstruction sizes it.
        /// </summary>
        private const double MinConstructionHeight = 0.25;
        /// <summary>
        /// Upper limit on a record size in the stair, ceiling and chimney loops; a larger size ends
        /// the loop for the whole chunk rather than seeking that far ahead.
        /// </summary>
        private const int MaxRecordSize = 65536;

        /// <summary>
        /// Optional; ReadAndCreateStory advances it by one per wall and updates its text only when
        /// it is set.
        /// </summary>
        internal Brivelin.CyGUI.CyProgressDialog ProgressDialog;
        /// <summary>
        /// Shared import state: the chosen buildings and stories, story and foil lookup by stored
        /// story id, warnings, textures, collected objects and the count of objects tagged for
        /// post-processing.
        /// </summary>
        internal ImportData Context;

        /// <summary>
        /// Creates a BBuilding per chosen building record and, for each chosen story, a BStory with
        /// its walls. Returns false only when document, Context, ProjectInfo, the building chunk or
        /// the environment is missing; failed stories do not change the result.
        /// </summary>
        internal bool ImportBuildings(Brivelin.CyCore.Document document)
        {
            if (document == null || Context == null || Context.ProjectInfo == null)
            {
                return false;
            }

            // The building list chunk has a fixed code, unlike the per-building chunks read
            // elsewhere, which add buildingIndex * 16 to a base code.
            var chunk = LocateChunk(Code1835008);
            if (chunk == null)
            {
                return false;
            }

            // Buildings need the document's environment, whose foil they are inserted into and
            // which registers them.
            var environment = Brivelin.CyAEC.AECManager.GetEnvironment(document);
            if (environment == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                // Header: building count at offset 8, four bytes, then one four-byte entry per
                // building, all stepped over. With 3 buildings the first building record starts at
                // 8 + 4 + 4 + 3 * 4 = 28.
                reader.BaseStream.Position = 8;
                var buildingCount = reader.ReadInt32();
                reader.BaseStream.Position += 4; //0
                reader.BaseStream.Position += buildingCount * 4;

                // Every record is read in full, chosen or not, because the records sit back to
                // back and the next one starts right after this one's name and extra bytes.
                for (var i = 0; i < buildingCount; i++)
                {
                    reader.BaseStream.Position += 8; //flags & unknown
                    var nameLength = reader.ReadInt32(); //length of name
                    var extraLength = reader.ReadInt32();
                    reader.BaseStream.Position += 12;

                    // The name comes first, then extraLength bytes that are only stepped over.
                    var name = ReadTrimmedString(reader, nameLength); // read name
                    reader.BaseStream.Position += extraLength;

                    // ProjectInfo child i corresponds to building record i; an unchosen building
                    // is not created and its stories are not read.
                    if (!Context.ProjectInfo.IsChildChosen(i))
                    {
                        continue;
                    }

                    // The building is inserted into the environment's foil and added to the
                    // environment before any story exists, because ReadAndCreateStory inserts
                    // stories into building.Foil.
                    var building = new Brivelin.CyAEC.Model.BBuilding(document, environment);
                    building.Props.ObjectName = name;
                    document.Insert(building, environment.Foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                    environment.AddBuilding(building);

                    // Each building has its own stories chunk whose subchunks are the stories in
                    // order; building 2 uses code 0x40000 + 32 = 0x40020. A building without one
                    // stays empty.
                    var storiesChunk = LocateChunk(0x40000 + (uint)(i * 16));
                    if (storiesChunk == null || storiesChunk.SubChunks == null)
                    {
                        continue;
                    }

                    for (var j = 0; j < storiesChunk.SubChunks.Count; j++)
                    {
                        // Guards the Children index; when ProjectInfo has no entry for this
                        // building no story is read, though the building itself was already
                        // created.
                        if (i >= Context.ProjectInfo.Children.Count)
                        {
                            continue;
                        }

                        // Story selection follows the same index rule: subchunk j matches
                        // Children[i].Children[j].
                        if (!Context.ProjectInfo.Children[i].IsChildChosen(j))
                        {
                            continue;
                        }

                        var storyChunk = storiesChunk.SubChunks[j];
                        // The matching StoryEntry receives the story id and created story inside
                        // ReadAndCreateStory. A false result, including a logged exception, stops
                        // the remaining stories of this building only; later buildings continue.
                        if (!ReadAndCreateStory(document, building, storyChunk, Context.ProjectInfo.Children[i].Children[j] as StoryEntry))
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Closing in finally releases the chunk even when a read runs past the end of the
                // data and throws.
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the roof records of one building and creates a BaseRoofShape per record on its
        /// story's foil, with sections, creases and texture tags. A missing roof chunk is not an
        /// error and returns true; false means no document, Context or environment.
        /// </summary>
        internal bool ImportRoofs(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            // Per-building chunk code: building 0 uses the base code itself, building 3 uses base
            // + 48.
            var chunk = LocateChunk(Code1114112 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            if (Brivelin.CyAEC.AECManager.GetEnvironment(document) == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                // Records start right after the count, which sits at offset 8.
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    // Fixed part of a roof record: size, four bytes, story id, two ints, point
                    // count, roof-info size, a flag, texture mode and further ints. After it come
                    // the texture id list, an optional second list, the outline points and
                    // roofInfoSize bytes of roof definition.
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32();
                    reader.BaseStream.Position += 4;
                    // Only the fixed part is checked against the stream length; the trailing lists
                    // are read without this check.
                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // Records for stories that were not imported, or whose story has no current
                    // foil, are passed over by seeking to the end of the fixed part.
                    var story = Context.FindStoryById(reader.ReadInt32());
                    if (story == null || story.CurrentFoil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    reader.ReadInt32();
                    reader.ReadInt32();

                    // pointCount drives the outline loop below; roofInfoSize is used afterwards to
                    // step over the roof definition whatever ReadRoofDefinition consumed.
                    var pointCount = reader.ReadInt32();
                    var roofInfoSize = reader.ReadInt32();

                    ReadBool(reader);

                    var textureMode = reader.ReadInt32();
                    reader.ReadInt32();
                    var extraTextureCount = reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();

                    // Jumping to the end of the fixed part makes the trailing reads independent of
                    // how many fixed fields this code consumed.
                    reader.BaseStream.Position = startPos + recordSize;

                    var textureIds = ReadTextureIds(reader);  // Texture ID list

                    // The second list exists only when textureMode and extraTextureCount are both
                    // positive; when present it replaces the first list for the roof textures.
                    var extraTextureIds = (List<int>)null;
                    if (textureMode > 0 && extraTextureCount > 0)
                    {
                        extraTextureIds = ReadTextureIds(reader);
                    }

                    // The outline is closed so its last point joins the first; its edges are later
                    // paired one to one with the roof definition's sections.
                    var poly = new Brivelin.CyMath.Geo2D.Poly2();
                    poly.Closed = true;

                    for (var j = 0; j < pointCount; j++)
                    {
                        poly.AddPoint(ReadVector2(reader));
                    }

                    // Uses the registered default roof properties of BaseRoofShape when there are
                    // any, otherwise new properties filled from the defaults.
                    var roofProps = (FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties)
                        Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape), 0);

                    if (roofProps == null)
                    {
                        roofProps = new FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties();
                        roofProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(roofProps, false));
                    }
                    // Visual materials are instantiated on whichever properties object is used,
                    // registered or new.
                    roofProps.Materials.InstantiateVisuMaterials(true);

                    // The 2D outline is lifted to the z of the story's working plane and then
                    // moved by Origin, so outline and story share one height.
                    var poly3 = new Brivelin.CyMath.Geo3D.Poly3(poly, story.CurrentFoil.WorkingPlane.PlanePoint.z);
                    poly3.Translate(Origin);

                    var roof = new FenviVan.MelvaTix.Elements.Roof.BaseRoofShape(document, story, poly3, roofProps, false);

                    // Roof infos (section & crease structure etc.)
                    var tempPos = reader.BaseStream.Position;
                    // ReadRoofDefinition may consume fewer or more bytes than roofInfoSize;
                    // resetting to tempPos + roofInfoSize keeps the reader at the start of the
                    // next record.
                    var roofInfo = ReadRoofDefinition(reader);
                    reader.BaseStream.Position = tempPos + roofInfoSize;

                    // Replaces the default structure with one section per outline edge when edge
                    // and section counts agree; see CreateShapeStructureWithRoofInfo.
                    CreateShapeStructureWithRoofInfo(roof, poly3, roofInfo);

                    // Roof textures
                    AssignRoofTextures(roof, extraTextureIds ?? textureIds);

                    // Surfaces are rebuilt after sections and texture tags are in place and before
                    // the insert event and solid construction that follow.
                    roof.RebuildSurfaces(true);

                    // Order: insert event, solid geometry, registration with the story, then
                    // document insertion onto the story's foil without undo.
                    FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject(roof, new FenviVan.MelvaTix.AECEventArgs(null, FenviVan.MelvaTix.eAECEventArgsDescription.ePLACE_ROOF));
                    roof.ConstructSolidGeometryEx(true, true);
                    story.AddRoof(roof);
                    document.Insert(roof, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the dormer records of one building and creates a BaseDormerShape on the roof
        /// section found below each record's first point. Needs the roofs of the same story already
        /// on the foil, so ImportRoofs runs first; with no roof surface under the point no dormer
        /// is made.
        /// </summary>
        internal bool ImportDormers(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code2686976 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            if (Brivelin.CyAEC.AECManager.GetEnvironment(document) == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    // Each dormer record begins with its fixed size and an extension size; here
                    // the extension size is measured from the record start and marks where the
                    // next record begins.
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //size
                    var extensionSize = reader.ReadInt32(); // extension size

                    // The sum of both sizes is checked against the stream length before anything
                    // else of the record is read.
                    if (startPos + (recordSize + extensionSize) > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    var story = Context.FindStoryById(reader.ReadInt32());
                    if (story == null || story.CurrentFoil == null)
                    {
                        // Unresolved story: the reader jumps to startPos + extensionSize, the same
                        // point used after a processed record.
                        reader.BaseStream.Position = startPos + extensionSize;
                        continue;
                    }

                    reader.ReadInt32();
                    // typeIndex is mapped to a dormer type once the record has been read; values 0
                    // to 6 are supported.
                    var typeIndex = reader.ReadInt32();
                    reader.ReadInt32();
                    var pointCount = reader.ReadInt32();

                    // The record always holds 12 point slots of 8 bytes; only the first pointCount
                    // are read. With pointCount 4, four points are read and eight slots stepped
                    // over, 96 bytes in all. Each read point is moved by Origin.
                    var points = new List<Vector2>(12);
                    for (var j = 0; j < 12; j++)
                    {
                        if (j < pointCount)
                        {
                            var point = ReadVector2(reader);
                            point.Translate(new Vector2(Origin));
                            points.Add(point);
                        }
                        else
                        {
                            SkipEightBytes(reader);
                        }
                    }

                    reader.ReadSingle();
                    reader.ReadSingle();
                    SkipBytes(reader, 4);
                    var skipSize = reader.ReadInt32();
                    var textureMode = reader.ReadInt32();
                    var textureCount = reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    // Records larger than 160 bytes carry one more int in the fixed part; it is
                    // read and dropped.
                    if (recordSize > 160)
                    {
                        reader.ReadInt32();
                    }

                    // After the fixed part, skipSize bytes are stepped over before the texture
                    // list, which is present only when textureMode and textureCount are both
                    // positive.
                    reader.BaseStream.Position = startPos + recordSize;

                    SkipBytes(reader, skipSize);

                    // Texture ID list
                    var textureIds = (List<int>)null;
                    if (textureMode > 0 && textureCount > 0)
                    {
                        textureIds = ReadTextureIds(reader);
                    }

                    // Repositioning to the record end before the type check lets the continue for
                    // an unsupported type leave the reader aligned.
                    reader.BaseStream.Position = startPos + extensionSize;

                    Brivelin.CyAEC.Elements.Roof.eDormerTypes dormerType;
                    // Maps the stored index 0 to 6 onto the eDormerTypes values in the order
                    // shown; any other index adds a warning and the record is passed over.
                    if (typeIndex == 0)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eGABLE_NON_SYMMETRIC;
                    }
                    else if (typeIndex == 1)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eGABLE_SYMMETRIC;
                    }
                    else if (typeIndex == 2)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eSHED_NON_SYMMETRIC;
                    }
                    else if (typeIndex == 3)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eHIP_NON_SYMMETRIC;
                    }
                    else if (typeIndex == 4)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eSHED_SYMMETRIC;
                    }
                    else if (typeIndex == 5)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eHIP_SYMMETRIC;
                    }
                    else if (typeIndex == 6)
                    {
                        dormerType = Brivelin.CyAEC.Elements.Roof.eDormerTypes.eRECTANGLE;
                    }
                    else
                    {
                        // The warning is added with its second argument set to true; no dormer is
                        // created for this record.
                        Context.AddWarning(ResourceHelper.GetString("strDormerType7NotSupported"), true);
                        continue;
                    }

                    // The order of propsList matters: dormer properties first, then for each
                    // WallLocation value one wall properties and one layout properties entry. Each
                    // is the registered default for BaseDormerShape when present, otherwise a new
                    // object filled from defaults.
                    var propsList = new Brivelin.CyCore.Collections.BasePropertiesCollList();
                    var dormerProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape), (int)dormerType, typeof(FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties)) as FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties;
                    if (dormerProps == null)
                    {
                        dormerProps = new FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties(dormerType);

                        dormerProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(dormerProps, false));
                    }

                    // Default materials are created only when the properties have none; visual
                    // materials are instantiated afterwards in every case.
                    if (dormerProps.Materials.Count == 0)
                    {
                        dormerProps.CreateDefaultMaterials();
                    }

                    dormerProps.Materials.InstantiateVisuMaterials(true);

                    propsList.Add(dormerProps);

                    foreach (Brivelin.CyAEC.Elements.WallLocation location in Enum.GetValues(typeof(Brivelin.CyAEC.Elements.WallLocation)))
                    {
                        // Wall properties are looked up per wall location, with the location's
                        // integer value as the subtype.
                        var wallProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape), (int)location, typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
                        if (wallProps == null)
                        {
                            wallProps = new Brivelin.CyAEC.Elements.Wall.BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseDormer), (int)location, false);

                            wallProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(wallProps, false));
                        }

                        if (wallProps.Materials.Count == 0)
                        {
                            wallProps.CreateDefaultMaterials();
                        }

                        wallProps.Materials.InstantiateVisuMaterials(true);

                        propsList.Add(wallProps);

                        // Layout properties go through the same lookup, default creation and
                        // material steps as the wall properties.
                        var layoutProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape), (int)location, typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties)) as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties;

                        if (layoutProps == null)
                        {
                            layoutProps = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseDormer), (int)location, false);

                            layoutProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(layoutProps, false));
                        }

                        if (layoutProps.Materials.Count == 0)
                        {
                            layoutProps.CreateDefaultMaterials();
                        }

                        layoutProps.Materials.InstantiateVisuMaterials(true);

                        propsList.Add(layoutProps);
                    }

                    // Candidate surfaces and the section found under the dormer; section stays
                    // null when nothing is hit.
                    var surfaces = new List<Brivelin.CyAEC.Elements.Roof.AECRoofSurface>();
                    Brivelin.CyAEC.Elements.Roof.RoofSection section = null;

                    // At least two points are needed because the dormer width is the distance from
                    // point 0 to point 1.
                    if (points.Count < 2)
                    {
                        continue;
                    }

                    var dormerShapeType = typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape);
                    // Collects roof surfaces on the story's foil that have a RoofSurface and no
                    // BaseDormerShape parent, so a dormer never lands on another dormer's surface.
                    foreach (Brivelin.CyCore.IBaseObject item in story.CurrentFoil.BaseObjectList)
                    {
                        var surface = item as FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface;
                        if (surface != null && surface.FindParent(dormerShapeType) == null && surface.RoofSurface != null)
                        {
                            surfaces.Add(surface);
                        }
                    }

                    // Get closest section
                    var ray = new Brivelin.CyMath.Ray(new Vector3(points[0], 1000.0), Vector3.negativeUnitZ);
                    // The ray starts 1000 above points[0] and points straight down;
                    // PickRoofSurface writes the hit into hitPoint, and the picked surface
                    // supplies its parent section.
                    var hitPoint = new Vector3();
                    var pickedSurface = FenviVan.MelvaTix.Elements.Roof.BaseRoofShape.PickRoofSurface(surfaces, ray, ref hitPoint);
                    if (pickedSurface != null)
                    {
                        section = pickedSurface.ParentRoofSectionData;
                    }

                    // Without a section the record produces no dormer and no textures.
                    if (section != null)
                    {
                        var edge = section.ReferenceEdge;
                        var direction = edge.p2 - edge.p1;
                        // Expresses points[0] relative to the section's reference edge: a shift by
                        // -p1 combined with a Z rotation by the edge's direction angle. For an
                        // edge from (2,0) to (2,5) the direction is (0,5) and the angle pi/2.
                        var localPosition = (Matrix34.Translation(-edge.p1.x, -edge.p1.y, -edge.p1.z) * Matrix34.RotationZ(Brivelin.CyMath.Util.Atan2(direction.y, direction.x))).MultPointUV(points[0].x, points[0].y, 0.0);

                        // Create dormer
                        dormerProps.IsCursoring = false;
                        // IsCursoring is cleared and parent section, local position and width are
                        // set before the dormer is created from propsList.
                        dormerProps.ParentSection = section;
                        dormerProps.LocalPosition = localPosition;
                        dormerProps.Width = points[0].GetDistanceTo(points[1]);

                        // CreateShapeStructure runs before GetSectionElement looks up this
                        // dormer's element for the section.
                        var dormer = new FenviVan.MelvaTix.Elements.Roof.BaseDormerShape(document, section, false, propsList);
                        dormer.CreateShapeStructure();

                        var sectionElement = dormer.GetSectionElement(section);
                        // Only with a section element is the dormer cut into the roof and inserted
                        // into the document; textures are assigned in either case.
                        if (sectionElement != null)
                        {
                            dormer.InsertIntoRoof(sectionElement);

                            document.Insert(dormer, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                        }

                        AssignDormerTextures(dormer, textureIds);
                    }
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the stair records of one building and creates a BaseStair with its text for each
        /// supported record. stepHeight, going and steps receive the results of
        /// ComputeOptimumRiseToRunRatio and are shared across records.
        /// </summary>
        internal bool ImportStairs(Brivelin.CyCore.Document document, int buildingIndex)
        {
            double stepHeight = 0, going = 0;
            int steps = 0;

            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1048576 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    // A size outside StairRecordSizes means the reader is not at a record start;
                    // SeekValidRecordSize looks for one, and when it returns a valid size the
                    // record start is taken as four bytes before the current position, where that
                    // size field lies.
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32();

                    if (!IsValidRecordSize(recordSize, StairRecordSizes))
                    {
                        recordSize = SeekValidRecordSize(reader, StairRecordSizes, 32);

                        if (IsValidRecordSize(recordSize, StairRecordSizes))
                        {
                            startPos = reader.BaseStream.Position - 4;
                        }
                    }

                    // A negative size or one above MaxRecordSize ends the whole chunk, since no
                    // later record start can be derived from it.
                    if (recordSize < 0)
                    {
                        break;
                    }
                    if (recordSize > MaxRecordSize)
                    {
                        break;
                    }

                    reader.ReadInt32();

                    // Checked after the resync, so the comparison uses the record start and size
                    // actually in effect.
                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    var story = Context.FindStoryById(reader.ReadInt32());
                    if (story == null || story.CurrentFoil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    reader.ReadInt32();
                    // extraSize and textSize, read a few fields later, follow the fixed part;
                    // after a processed record the next one starts at startPos + recordSize +
                    // extraSize + textSize.
                    var extraSize = reader.ReadInt32();

                    ReadBool(reader);

                    // The stair type decides both whether the record is supported and how
                    // SetupStairGeometry uses the three points that follow.
                    var stairType = reader.ReadInt32();
                    var point1 = ReadVector2(reader);
                    var point2 = ReadVector2(reader);
                    var point3 = ReadVector2(reader);

                    // Five bytes between the points and the text size are stepped over.
                    reader.BaseStream.Position += 5;

                    var textSize = reader.ReadInt32();

                    // Supported types are 0 to 11, 14 and 15. Types 12 and 13 get their own
                    // warning text, negative or higher types a general one, and the whole record
                    // including extra and text bytes is passed over.
                    if (stairType < 0 || stairType == 12 || stairType == 13 || stairType > 15)
                    {
                        if (stairType == 12)
                        {
                            Context.AddWarning(ResourceHelper.GetString("strStairType12NotSupported"));
                        }
                        else if (stairType == 13)
                        {
                            Context.AddWarning(ResourceHelper.GetString("strStairType13NotSupported"));
                        }
                        else
                        {
                            Context.AddWarning(ResourceHelper.GetString("strStairTypeUnknownNotSupported"));
                        }

                        reader.BaseStream.Position = startPos + recordSize + extraSize + textSize;

                        continue;
                    }

                    // Text data and its angle lead the rest of the fixed part; textAngle is
                    // applied to the stair text below.
                    var textData = ReadTextData(reader, out var textAngle);

                    var textPosition = ReadVector2(reader);
                    var autoPlaceText = ReadBool(reader);

                    ReadBool(reader);
                    ReadBool(reader);
                    // Optional fields by size: records of 153 bytes or more carry one more int, of
                    // 161 or more a flag and an int. Both sizes in StairRecordSizes, 161 and 173,
                    // read all of them.
                    if (recordSize >= 153)
                    {
                        reader.ReadInt32();
                    }

                    if (recordSize >= 161)
                    {
                        ReadBool(reader);
                        reader.ReadInt32();
                    }

                    // The texture id list sits right after the fixed part; ReadStairParameters
                    // later continues from where that list ends.
                    reader.BaseStream.Position = startPos + recordSize;

                    var textureIds = ReadTextureIds(reader);  // Texture ID list

                    // Registered default stair properties, or new ones filled from defaults; their
                    // materials are instantiated before stairProps is taken as their Clone, which
                    // then receives the record's values.
                    var defaultProps = (Brivelin.CyAEC.Elements.Stair.BaseStairProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyAEC.Elements.BaseStair), 0);
                    if (defaultProps == null)
                    {
                        defaultProps = new Brivelin.CyAEC.Elements.Stair.BaseStairProperties(typeof(Brivelin.CyAEC.Elements.BaseStair), 0);

                        defaultProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(defaultProps, false));
                    }

                    defaultProps.Materials.InstantiateVisuMaterials(true);

                    var stairProps = (Brivelin.CyAEC.Elements.Stair.BaseStairProperties)defaultProps.Clone();

                    // Order matters: SetupStairGeometry fills InputPolygon and InputMode, then
                    // ReadStairParameters reads the following bytes and, for types 14 and 15,
                    // replaces the polygon relative to its first point.
                    SetupStairGeometry(stairProps, stairType, point1, point2, point3, story.CurrentFoil.WorkingPlane.PlanePoint.z);
                    ReadStairParameters(stairProps, stairType, reader);

                    // Straight and winder stairs get their length from the walking line and their
                    // steps, going and step height from the optimum ratio for their height; the
                    // values are kept only when both calls succeed. All other stair types get
                    // StairSteps 0.
                    if (stairProps.StairType == Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER || stairProps.StairType == Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT)
                    {
                        var staircase = new Brivelin.CyAEC.Elements.Stair.StairMath.StaircaseBase(stairProps);
                        if (staircase.CreateCurves(true, false))
                        {
                            stairProps.StairLength = staircase.CurveWalkingLine.Lenght;
                            if (Brivelin.CyAEC.Elements.Stair.StairMath.StaircaseBase.ComputeOptimumRiseToRunRatio(stairProps.StairHeight, stairProps.StairLength, ref steps, ref stepHeight, ref going))
                            {
                                stairProps.StairSteps = steps;
                                stairProps.Going = going;
                                stairProps.StepHeight = stepHeight;
                            }
                        }
                    }
                    else
                    {
                        stairProps.StairSteps = 0;
                    }

                    var stair = new Brivelin.CyAEC.Elements.BaseStair(document, story, stairProps);
                    // The tag list is created with capacity 5 before AssignStairTextures appends
                    // to it.
                    stair.Tag = new PropertyTagList(5);

                    AssignStairTextures(stair, textureIds);

                    // Stair text
                    var textProps = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyAEC.Elements.Stair.BStairText), 0);
                    // Stair text properties start from defaults, then take the record's angle and
                    // text data; the font object is created after the data is copied.
                    textProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProps, false));
                    textProps.Angle = textAngle;
                    textProps.TextData.CopyValuesFrom(textData);
                    textProps.CreateFontObject();

                    // The text is created with the stair as owner before the stair is inserted.
                    var stairText = new Brivelin.CyAEC.Elements.Stair.BStairText(document, stair, null, textProps);

                    document.Insert(stair, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                    // The aperture is created after the stair is inserted into the foil.
                    stair.CreateAndInsertAperture();

                    // Auto-placed text keeps its computed place. Otherwise it is taken out of the
                    // view, AutoPlace is turned off and it is moved to Origin plus the stored
                    // position with the stored angle, then put back into the view.
                    if (!autoPlaceText)
                    {
                        document.ViewManRemove(stairText, false);

                        stairText.ChildTextProps.AutoPlace = false;
                        stairText.TextProps.Angle = textAngle;
                        stairText.Transformation.Reset();
                        stairText.Transformation.MoveTo(new Vector2(Origin) + textPosition);
                        document.ViewManInsert(stairText, false);
                    }

                    // Moves to the next record past the extra and text bytes.
                    reader.BaseStream.Position = startPos + recordSize + extraSize + textSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the ceiling records of one building and creates a BaseCeiling for each record
        /// whose story foil is known, tagging it with its texture mapping for post-processing.
        /// ImportHoles cuts into these ceilings, so this runs first.
        /// </summary>
        internal bool ImportCeilings(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1376256 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32();

                    // Same resync as in ImportStairs, against the accepted sizes 213 and 217.
                    if (!IsValidRecordSize(recordSize, CeilingRecordSizes))
                    {
                        recordSize = SeekValidRecordSize(reader, CeilingRecordSizes, 32);

                        if (IsValidRecordSize(recordSize, CeilingRecordSizes))
                        {
                            startPos = reader.BaseStream.Position - 4;
                        }
                    }

                    if (recordSize < 0)
                    {
                        break;
                    }
                    if (recordSize > MaxRecordSize)
                    {
                        break;
                    }

                    reader.ReadInt32();

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // The foil is looked up before the sizes are read, but checked after them
                    // because the skip needs polySize and extraSize.
                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());
                    reader.ReadInt32();

                    var polySize = reader.ReadInt32();
                    var extraSize = reader.ReadInt32();

                    if (foil == null)
                    {
                        // A ceiling record spans recordSize + polySize + extraSize bytes from its
                        // start.
                        reader.BaseStream.Position = startPos + recordSize + polySize + extraSize;
                        continue;
                    }

                    // TextureMapping reads its values from the current position; it is then bound
                    // to the first properties entry and first material.
                    var texture = new TextureMapping(reader);
                    texture.PropsIndex = 0;
                    texture.MatIndex = 0;

                    // Two property blocks of 47 bytes each are stepped over.
                    SkipFortySevenBytes(reader);   //CeilingProps
                    SkipFortySevenBytes(reader);   //ShapeProps

                    reader.ReadInt32();
                    reader.ReadInt32();

                    // The shape polygon lies after the fixed part and the polySize block; it is
                    // read with ReadPoly2 and moved by Origin in x and y.
                    reader.BaseStream.Position = startPos + recordSize;
                    reader.BaseStream.Position += polySize;

                    var poly = ReadPoly2(reader, null);   // shape polygon
                    poly.Translate(Origin.x, Origin.y);

                    // Uses the registered ceiling properties list; when it is empty, a new ceiling
                    // properties and a layout properties object are added.
                    var propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseCeiling), 0);
                    if (propsList.Count == 0)
                    {
                        propsList.Add(new Brivelin.CyAEC.Elements.Ceiling.BaseCeilingProperties(true));
                        propsList.Add(new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseCeiling), 0, true));
                    }

                    foreach (Brivelin.CyAEC.Elements.AECProperties properties in propsList)
                    {
                        properties.Materials.InstantiateVisuMaterials(true);
                    }

                    // The ceiling thickness becomes the story's CeilingHeightPreset when both the
                    // story and ceiling properties are found; otherwise it keeps its default.
                    var story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(document, foil);
                    var ceilingProps = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Ceiling.BaseCeilingProperties)) as Brivelin.CyAEC.Elements.Ceiling.BaseCeilingProperties;

                    if (story != null && ceilingProps != null)
                    {
                        ceilingProps.Thickness = story.Props.CeilingHeightPreset;
                    }

                    // Inserted without undo; the texture tag is attached afterwards and counted in
                    // PostProcessObjectsCount.
                    var ceiling = new Brivelin.CyAEC.Elements.BaseCeiling(document, foil, poly, null, propsList);

                    document.Insert(ceiling, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    ceiling.Tag = new PropertyTagList(texture);

                    Context.PostProcessObjectsCount++;

                    reader.BaseStream.Position = startPos + recordSize + polySize + extraSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the hole records of one building and cuts a notch opening into the ceiling found
        /// at each hole polygon's centroid. Needs ImportCeilings to have run; holes with no ceiling
        /// there are passed over.
        /// </summary>
        internal bool ImportHoles(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1441792 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //record size
                    reader.ReadInt32(); //0

                    // Hole records are checked against the chunk code; when the size is rejected,
                    // SearchValidRecordSize looks from startPos, a negative result ends the chunk,
                    // and otherwise the int after the size is read as in a normal record.
                    if (!IsValidRecordSize(recordSize, Code1441792))
                    {
                        recordSize = SearchValidRecordSize(reader, startPos, Code1441792);

                        if (recordSize < 0)
                        {
                            break;
                        }

                        reader.ReadInt32(); // 0
                    }

                    // startPos keeps the original record start after a search; the bounds check
                    // and the seeks below combine it with the found size.
                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // After a processed or skipped record the next one starts at startPos +
                    // recordSize + extraSize.
                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());

                    var extraSize = reader.ReadInt32();
                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize + extraSize;
                        continue;
                    }

                    reader.ReadInt32();

                    // seek to beginning of structure
                    reader.BaseStream.Position = startPos + recordSize;

                    // A missing polygon ends the loop, since no position for the next record can
                    // be derived.
                    var poly = ReadPoly2(reader, null);
                    if (poly == null)
                    {
                        break;
                    }

                    poly.Translate(Origin.x, Origin.y);

                    Brivelin.CyAEC.Elements.BaseCeiling ceiling = null;
                    var environment = Brivelin.CyAEC.AECManager.GetEnvironment(document);
                    if (environment != null)
                    {
                        // The ceiling is searched on the same foil at the centroid of the polygon,
                        // which has already been moved by Origin.
                        ceiling = environment.GetObjectAtPos(Brivelin.CyAEC.Model.ObjectSearchScope.eAll, foil, typeof(Brivelin.CyAEC.Elements.BaseCeiling), poly.GetCentroid()) as Brivelin.CyAEC.Elements.BaseCeiling;
                    }

                    if (ceiling != null)
                    {
                        var propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseHole), 1);
                        if (propsList.Count == 0)
                        {
                            propsList.Add(new Brivelin.CyAEC.Elements.Openings.BaseHoleProperties(Brivelin.CyAEC.Elements.Openings.HoleType.eOpeningNotch));
                        }

                        // Hole centre height: working plane z plus the ceiling level plus half its
                        // thickness. Plane 3.0, level 0 and thickness 0.2 give 3.1.
                        var level = foil.WorkingPlane.PlanePoint.z + ceiling.CeilingProps.Level + 0.5 * ceiling.CeilingProps.Thickness;
                        // The centre is taken before the polygon is moved, so it stays at the
                        // hole's place in the plan.
                        var center = new Vector3(poly.GetCenter(), level);
                        var bBox = poly.GetBBox();

                        // Recentres the polygon on its bounding box: a box with min (1,2), width 2
                        // and height 1 moves by (-2, -2.5). The contour is local and the transform
                        // moves it to the centre.
                        poly.Translate(-bBox.min.x - 0.5 * bBox.Width, -bBox.min.y - 0.5 * bBox.Height);

                        var contour = new Brivelin.CyAEC.Elements.BaseOpeningElementContour();
                        contour.Origin.CopyValuesFrom(poly.Points[0]);
                        contour.AddPoly(poly);

                        var transform = new Transform3D();
                        transform.Move(center);

                        var hole = new Brivelin.CyAEC.Elements.BaseHole(document, ceiling, contour, transform, Vector3.unitZ, propsList, Brivelin.CyAEC.Elements.Openings.HoleType.eOpeningNotch, false);

                        // The ceiling is taken out of the view while the hole is attached and
                        // inserted, then put back.
                        document.ViewManRemove(ceiling, false);
                        ceiling.AddChildElement(hole, false);

                        document.Insert(hole, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                        document.ViewManInsert(ceiling, false);

                        // The opening is passed on to the floor above once the hole is in place.
                        hole.AddOpeningToFloorAbove();
                    }

                    reader.BaseStream.Position = startPos + recordSize + extraSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the support records of one building and creates a BaseSupport for each record of
        /// kind 0 or 1 at its stored position on the story's foil, tagged with a texture mapping.
        /// </summary>
        internal bool ImportSupports(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1179648 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //record size
                    reader.ReadInt32(); //0

                    // Same size check and search as in ImportHoles, against the support chunk
                    // code.
                    if (!IsValidRecordSize(recordSize, Code1179648))
                    {
                        recordSize = SearchValidRecordSize(reader, startPos, Code1179648);

                        if (recordSize < 0)
                        {
                            break;
                        }

                        reader.ReadInt32(); // 0
                    }

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());
                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    // Position on the foil's working plane, moved by Origin.
                    var position = new Vector3(ReadVector2(reader), foil.WorkingPlane.PlanePoint.z);
                    position.Translate(Origin);

                    var kind = reader.ReadInt32();
                    // Kinds above 1 are passed over; negative kinds are not filtered here and map
                    // to support type 0.
                    if (kind > 1)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    // Inverts the stored kind: kind 0 gives support type 1, kind 1 gives type 0.
                    // The type selects both the registered properties and the SupportType of new
                    // ones.
                    var supportType = (kind != 0) ? 0 : 1;

                    var supportProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyAEC.Elements.BaseSupport), supportType) as Brivelin.CyAEC.Elements.Support.BaseSupportProperties;
                    if (supportProps == null)
                    {
                        supportProps = new Brivelin.CyAEC.Elements.Support.BaseSupportProperties((Brivelin.CyAEC.Elements.Support.SupportType)supportType);
                    }

                    // Depth, width, height and rotation are stored as floats and rounded; the
                    // rotation is applied below only when it is not near zero.
                    supportProps.Depth = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    supportProps.Width = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    supportProps.Height = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    var rotation = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    supportProps.AutoHeight = reader.ReadBoolean();

                    // The mapping is bound to the first properties entry and first material.
                    var texture = new TextureMapping(reader);
                    texture.PropsIndex = 0;
                    texture.MatIndex = 0;

                    // The reads below depend on the record size and their values are dropped; the
                    // final seek to startPos + recordSize sets the position either way.
                    if (recordSize > 128)
                    {
                        ReadColorFloats(reader);
                        ReadColorFloats(reader);
                        reader.ReadInt32();
                    }

                    reader.ReadInt32();
                    reader.ReadInt32();

                    if (recordSize > 96)
                    {
                        reader.ReadInt32();
                        reader.BaseStream.Position += 24;
                    }

                    if (recordSize >= 128)
                    {
                        reader.ReadInt32();
                    }

                    // With AutoHeight the stored height is replaced by the story's height when the
                    // story is found.
                    if (supportProps.AutoHeight)
                    {
                        var story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(document, foil);
                        if (story != null)
                        {
                            supportProps.Height = story.Height;
                        }
                    }

                    var support = new Brivelin.CyAEC.Elements.BaseSupport(document, position, supportProps);

                    document.Insert(support, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    // Reset, rotate, then move: the Z rotation uses the opposite sign of the
                    // stored value and is applied before the support is moved to its position.
                    if (!Brivelin.CyMath.Util.NearZero(rotation))
                    {
                        support.Transformation.Reset();
                        support.Transformation.RotateZ(-rotation);
                        support.Transformation.MoveTo(position);
                    }

                    // The tag is set after insertion and counted for post-processing.
                    support.Tag = new PropertyTagList(texture);

                    Context.PostProcessObjectsCount++;

                    reader.BaseStream.Position = startPos + recordSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the chimney records of one building and creates a BaseChimney with one or two
        /// flues, a symbol file and a texture mapping for each record.
        /// </summary>
        internal bool ImportChimneys(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1245184 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //record size

                    // Same resync as in ImportStairs, against the accepted sizes 96, 124, 152 and
                    // 160.
                    if (!IsValidRecordSize(recordSize, ChimneyRecordSizes))
                    {
                        recordSize = SeekValidRecordSize(reader, ChimneyRecordSizes, 32);

                        if (IsValidRecordSize(recordSize, ChimneyRecordSizes))
                        {
                            startPos = reader.BaseStream.Position - 4;
                        }
                    }

                    if (recordSize < 0)
                    {
                        break;
                    }
                    if (recordSize > MaxRecordSize)
                    {
                        break;
                    }

                    reader.ReadInt32(); //0

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());
                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    // The story may be null; it is used only for the full-height case and passed
                    // to the chimney constructor.
                    var story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(document, foil);
                    var position = new Vector3(ReadVector2(reader), foil.WorkingPlane.PlanePoint.z);
                    position.Translate(Origin);

                    // Registered default chimney properties or new ones; the record's values are
                    // written into this object.
                    var chimneyProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyAEC.Elements.BaseChimney), 0) as Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties;
                    if (chimneyProps == null)
                    {
                        chimneyProps = new Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties();
                    }

                    // flueType decides the flue count, ventilation and the symbol resource, as set
                    // below.
                    var flueType = reader.ReadInt32();
                    chimneyProps.Depth = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    chimneyProps.Width = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    chimneyProps.Height = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    chimneyProps.Rotation = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                    // The stored rotation is turned the other way: 0.5 becomes 2 * pi - 0.5, about
                    // 5.783, after NormalizeAngle.
                    chimneyProps.Rotation = Brivelin.CyMath.Util.NormalizeAngle(2 * Math.PI - chimneyProps.Rotation);
                    chimneyProps.FixedHeight = true;

                    // When the flag is set and the story is known, the height becomes story height
                    // minus ceiling preset: 2.75 - 0.25 = 2.5.
                    if (reader.ReadBoolean() && story != null)
                    {
                        chimneyProps.Height = story.Height - story.Props.CeilingHeightPreset;
                    }

                    // flueType 0 gives one flue without ventilation, 1 one flue with ventilation,
                    // 2 or more two flues with ventilation.
                    chimneyProps.FluesCount = flueType > 1 ? 2 : 1;
                    chimneyProps.WithVentilation = flueType != 0;

                    var minSize = Brivelin.CyMath.Util.Min(chimneyProps.Depth, chimneyProps.Width);
                    // The flues share 80 percent of the smaller side: depth 0.5, width 0.4 and two
                    // flues give 0.8 / 2 * 0.4 = 0.16.
                    chimneyProps.FlueDimension = 0.8 / chimneyProps.FluesCount * minSize;
                    chimneyProps.UseSymbol = true;

                    // The symbol file name comes from a resource keyed by flueType; a relative
                    // name is resolved against the symbol registry's default paths when that
                    // registry exists.
                    var symbolFile = ResourceHelper.GetString("filChimneyType" + flueType);
                    var register = Brivelin.CyUtil.IO.IOManager.IORegistry[Brivelin.CyUtil.IO.CyFileType.eSymbol];
                    if (register != null && Brivelin.CyUtil.IO.PathListItem.IsRelativePath(symbolFile))
                    {
                        symbolFile = register.DefaultPaths.GetAbsolutePath(symbolFile);
                    }

                    chimneyProps.SymbolFile = symbolFile;

                    // Chimney textures bind to material index 1 of the first properties entry.
                    var texture = new TextureMapping(reader);
                    texture.PropsIndex = 0;
                    texture.MatIndex = 1;

                    var propsList = new Brivelin.CyCore.Collections.BasePropertiesCollList((Brivelin.CyCore.BaseObject)null, 1);
                    propsList.Add(chimneyProps);

                    var chimney = new Brivelin.CyAEC.Elements.BaseChimney(document, position, propsList, story);
                    // Only a non-zero rotation rebuilds the transformation; the solid is
                    // reconstructed afterwards so it follows the new orientation.
                    if (!Brivelin.CyMath.Util.NearZero(chimneyProps.Rotation))
                    {
                        chimney.Transformation.Reset();
                        chimney.Transformation.RotateZ(chimneyProps.Rotation);
                        chimney.Transformation.MoveTo(position);
                        chimney.ConstructSolidGeometry();
                    }

                    document.Insert(chimney, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    chimney.Tag = new PropertyTagList(texture);

                    Context.PostProcessObjectsCount++;

                    reader.BaseStream.Position = startPos + recordSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the bearer records of one building and creates a BaseBearer, column or beam,
        /// between the midpoints of the short sides of each stored quadrilateral, with texture,
        /// side line and fill data in its tags.
        /// </summary>
        internal bool ImportBearers(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code2621440 + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                // This chunk's header differs: two counts at offsets 4 and 8, and the records of
                // both follow as one sequence of wallCount + edgeCount records.
                reader.BaseStream.Position = 4;

                var wallCount = reader.ReadInt32();
                var edgeCount = reader.ReadInt32();

                for (var i = 0; i < wallCount + edgeCount; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //record size
                    reader.ReadInt32(); //0

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());
                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    var story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(document, foil);
                    if (story == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    // Four corner points; the bearer axis runs from the midpoint of points 0 and 3
                    // to that of points 1 and 2. Corners (0,0), (4,0), (4,0.2), (0,0.2) give an
                    // axis from (0,0.1) to (4,0.1).
                    var points = new Vector2[4];

                    for (var j = 0; j < 4; j++)
                    {
                        points[j] = ReadVector2(reader);
                    }

                    var position1 = new Vector3(points[0].MidPoint(points[3]), foil.WorkingPlane.PlanePoint.z);
                    position1.Translate(Origin);

                    var position2 = new Vector3(points[1].MidPoint(points[2]), foil.WorkingPlane.PlanePoint.z);
                    position2.Translate(Origin);

                    reader.BaseStream.Position += 8;

                    // Tags: main texture at material 0, side texture at material 1, then one
                    // WallSegmentBinding for each side 0 to 3 with its own texture, line colour
                    // and pen.
                    var tags = new PropertyTagList(6);

                    var mainTexture = new TextureMapping(reader);
                    mainTexture.PropsIndex = 0;
                    mainTexture.MatIndex = 0;
                    tags.Add(mainTexture);

                    // The side mapping starts from the main mapping; only its material index is
                    // changed.
                    var sideTexture = new TextureMapping(mainTexture);
                    sideTexture.PropsIndex = 0;
                    sideTexture.MatIndex = 1;
                    tags.Add(sideTexture);

                    for (var j = 0; j < 4; j++)
                    {
                        var binding = new WallSegmentBinding();
                        binding.PropsIndex = 0;
                        binding.WallSideIndex = j;
                        binding.WallSegmentIndex = 0;
                        binding.SegmentTexProps = new TextureMapping(reader);
                        binding.LineColor = ReadColorFloats(reader);
                        binding.LinePen = GetPenStyle(reader.ReadInt32());

                        tags.Add(binding);
                    }

                    var fillColor = ReadColorFloats(reader);
                    var fillPattern = reader.ReadInt32();
                    var length = reader.ReadSingle();
                    var thickness = reader.ReadSingle();
                    var height = reader.ReadSingle();
                    // A set flag selects column, a clear one beam; the choice picks the registered
                    // properties list and the level rule below.
                    var wallType = reader.ReadBoolean() ? Brivelin.CyAEC.Elements.WallType.eColumn : Brivelin.CyAEC.Elements.WallType.eBeam;

                    // When the list has no wall properties, new ones filled from defaults are
                    // inserted first, so later lookups by type find them.
                    var propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseBearer), (int)wallType);
                    var wallProps = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
                    if (wallProps == null)
                    {
                        wallProps = new Brivelin.CyAEC.Elements.Wall.BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)wallType, true);

                        wallProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(wallProps, false));

                        propsList.Insert(0, wallProps);
                    }

                    // Length, thickness and height from the record replace the properties' values
                    // after rounding.
                    wallProps.Length = Brivelin.CyMath.Util.Round(length);
                    wallProps.Thickness = Brivelin.CyMath.Util.Round(thickness);
                    wallProps.Height = Brivelin.CyMath.Util.Round(height);

                    var layout = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties)) as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties;
                    if (layout != null)
                    {
                        // The layout is fitted to the thickness before its first layer's material
                        // takes the fill colour and the fill and hatch style derived from the
                        // pattern number.
                        layout.AdjustLayout(wallProps.Thickness);

                        var material = layout.Layers[0].Material as Brivelin.CyAEC.Materials.AECMaterial;
                        if (material != null)
                        {
                            material.FillStyle.FillColor = fillColor;
                            material.FillStyle.FillStyle = GetFillStyle(fillPattern);
                            material.FillStyle.HatchStyle = GetHatchStyle(fillPattern);
                        }
                    }

                    // A column stands on the story level and rises by its height. A beam hangs
                    // below the story level found at position1: with that level at 3.0 and height
                    // 0.3 it spans 2.7 to 3.0.
                    var bottomLevel = story.Level;
                    var topLevel = bottomLevel + wallProps.Height;
                    if (wallType == Brivelin.CyAEC.Elements.WallType.eBeam)
                    {
                        bottomLevel = story.LevelAtPos(new Vector2(position1), Brivelin.CyAEC.Model.StoryLevelType.eStory, false) - wallProps.Height;
                        topLevel = bottomLevel + wallProps.Height;
                    }

                    var bearer = new Brivelin.CyAEC.Elements.BaseBearer(document, story, position1, position2, bottomLevel, topLevel, propsList);

                    document.Insert(bearer, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    // Tags are attached after insertion and counted for post-processing.
                    bearer.Tag = tags;

                    Context.PostProcessObjectsCount++;

                    reader.BaseStream.Position = startPos + recordSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the guide line records of one building and inserts a free framework guide for each
        /// record whose foil is found.
        /// </summary>
        internal bool ImportGuides(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            // The base code is written as a literal here, plus buildingIndex * 16 as for the other
            // per-building chunks.
            var chunk = LocateChunk(393216u + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //Size

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // Record layout: infinite flag, two points, a 16-bit pen style, a colour and a
                    // one-byte story id, then four bytes stepped over.
                    var isInfinite = reader.ReadBoolean();
                    var fromPosition = ReadVector2(reader);
                    var toPosition = ReadVector2(reader);
                    int penStyle = reader.ReadInt16();
                    var lineColor = ReadColor(reader);
                    int foilIndex = reader.ReadByte();
                    reader.BaseStream.Position += 4;

                    // The one-byte id is looked up through the same story-id path as the 32-bit
                    // ids elsewhere.
                    var foil = Context.FindFoilByStoryId(foilIndex);
                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize;
                        continue;
                    }

                    // The default guide properties are set to free line, framework type, the
                    // record's pen and colour before the guide is created with them.
                    var guideProperties = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyCore.Guides.BGuide), 0) as Brivelin.CyCore.Guides.GuideProperties;
                    if (guideProperties == null)
                    {
                        guideProperties = new Brivelin.CyCore.Guides.GuideProperties();

                        guideProperties.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(guideProperties, false));
                    }

                    guideProperties.GuideType = Brivelin.CyCore.Guides.GuideType.eFREELINE;
                    guideProperties.LineType = Brivelin.CyCore.Guides.GuideLineType.eFRAMEWORK;
                    guideProperties.LineProps.PenStyle = GetPenStyle(penStyle);
                    guideProperties.LineProps.LineColor = lineColor;

                    // Both ends are placed on the foil's working plane and moved by Origin.
                    var fromPoint = new Vector3(fromPosition, foil.WorkingPlane.PlanePoint.z);
                    fromPoint.Translate(Origin);

                    var toPoint = new Vector3(toPosition, foil.WorkingPlane.PlanePoint.z);
                    toPoint.Translate(Origin);

                    // An infinite guide extends both ways with eDOUBLE; otherwise eHALF is used.
                    var extensionType = isInfinite ? Brivelin.CyCore.Guides.GuideLineExtensionType.eDOUBLE : Brivelin.CyCore.Guides.GuideLineExtensionType.eHALF;
                    var bGuide = new Brivelin.CyCore.Guides.BGuide(document, false, Brivelin.CyCore.Guides.GuideType.eFREELINE, extensionType, Brivelin.CyCore.Guides.GuideLineType.eFRAMEWORK, guideProperties, fromPoint, toPoint);

                    document.Insert(bGuide, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    reader.BaseStream.Position = startPos + recordSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the free text records of one building and inserts a BText for each record whose
        /// foil is found.
        /// </summary>
        internal bool ImportTexts(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(589824u + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //Size

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // After the size come text data with its angle, the position, a one-byte story
                    // id, four bytes stepped over and the text length.
                    var textdata = ReadTextData(reader, out var angle);
                    var textPosition = ReadVector2(reader);
                    int foilIndex = reader.ReadByte();
                    reader.BaseStream.Position += 4;
                    var textLength = reader.ReadInt32();
                    var foil = Context.FindFoilByStoryId(foilIndex);
                    if (foil == null)
                    {
                        // The text takes textLength + 1 bytes after the fixed part; a record with
                        // 5 text characters ends at startPos + recordSize + 6.
                        reader.BaseStream.Position = startPos + recordSize + textLength + 1;
                        continue;
                    }

                    // Eight more bytes lie between the fixed part and the text itself.
                    reader.BaseStream.Position += 8;

                    var text = ReadTrimmedString(reader, textLength + 1);

                    // Registered default text properties or new ones; they take the text, the
                    // angle and the text data, and the font object is created last.
                    var textProperties = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyCore.Text.BText), 0) as Brivelin.CyCore.Text.TextProperties;
                    if (textProperties == null)
                    {
                        textProperties = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyCore.Text.BText), 0);

                        textProperties.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProperties, false));
                    }

                    textProperties.Text = text;
                    textProperties.Angle = angle;
                    textProperties.TextData.CopyValuesFrom(textdata);
                    textProperties.CreateFontObject();

                    // Position on the foil's working plane, moved by Origin.
                    var position = new Vector3(textPosition, foil.WorkingPlane.PlanePoint.z);
                    position.Translate(Origin);

                    var baseFoilText = new Brivelin.CyCore.Text.BText(document, null, false, position, textProperties, false);

                    document.Insert(baseFoilText, foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    reader.BaseStream.Position = startPos + recordSize + textLength + 1;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads door and opening records from the chunk at code + buildingIndex * 16: type 2 goes
        /// to ReadDoor, type 3 to ReadOpening, other types add a warning. No seek ends an
        /// iteration; the next record starts wherever the reader is left.
        /// </summary>
        internal bool ImportOpeningRecords(Brivelin.CyCore.Document document, int buildingIndex, uint code)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunkCode = code + (uint)(buildingIndex * 16);
            var chunk = LocateChunk(chunkCode);
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); //record size
                    reader.ReadInt32(); //0

                    // On a rejected size, a negative search result ends the chunk; otherwise the
                    // int after the size is read again at the found place.
                    if (!IsValidRecordSize(recordSize, code))
                    {
                        if (SearchValidRecordSize(reader, startPos, code) < 0)
                        {
                            break;
                        }

                        reader.ReadInt32(); //0
                    }

                    var openingType = reader.ReadInt32();
                    switch (openingType)
                    {
                        // ReadDoor receives a null story, so its parapet height is used without a
                        // floor height preset.
                        case 2: ReadDoor(document, null, reader); break;
                        case 3: ReadOpening(document, reader); break;

                        // The warning text is formatted with the type number.
                        default: Context.AddWarning(string.Format(ResourceHelper.GetString("strWarningUnknownOpening"), openingType)); break;
                    }
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the wall opening records of one building. Each record has a fixed part,
        /// openingSize bytes that CreateOpening handles and textureSize bytes of texture data, and
        /// spans the sum of the three.
        /// </summary>
        internal bool ImportWallOpenings(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null || Context == null)
            {
                return false;
            }

            var chunkCode = Code1638400 + (uint)(buildingIndex * 16);
            var chunk = LocateChunk(chunkCode);
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32(); // size
                    reader.BaseStream.Position += 4; // next offset

                    if (startPos + recordSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    // Fixed part after the offset: texture mode, an int, two floats, texture and
                    // opening sizes, the position and the story id.
                    var textureMode = reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadSingle();
                    reader.ReadSingle();
                    var textureSize = reader.ReadInt32();
                    var openingSize = reader.ReadInt32();
                    // The position starts at z 0, is moved by Origin and takes the story's working
                    // plane z once the story is known.
                    var position = new Vector3(ReadVector2(reader));
                    position.Translate(Origin);

                    var story = Context.FindStoryById(reader.ReadInt32());
                    if (story == null || story.CurrentFoil == null)
                    {
                        reader.BaseStream.Position = startPos + recordSize + textureSize + openingSize;
                        continue;
                    }

                    position.z = story.CurrentFoil.WorkingPlane.PlanePoint.z;
                    // CreateOpening reads from the end of the fixed part; the reader is then set
                    // to the texture part whatever CreateOpening consumed.
                    reader.BaseStream.Position = startPos + recordSize;

                    var baseOpening = CreateOpening(document, reader, story, position);
                    reader.BaseStream.Position = startPos + recordSize + openingSize;

                    var textureIds = (List<int>)null;

                    // Texture ID list
                    if (textureMode > 0 && textureSize > 0)
                    {
                        // The texture list is read only with a positive mode and size; otherwise
                        // textureSize bytes are stepped over.
                        textureIds = ReadTextureIds(reader);
                    }
                    else
                    {
                        reader.BaseStream.Position += textureSize;
                    }

                    // Only an opening with a texture list is tagged; a BaseOpeningObject gets a
                    // mapping from the first id, and the post-process count rises for any opening
                    // with a list.
                    if (textureIds != null && baseOpening != null)
                    {
                        var openingData = baseOpening.Tag as PropertyTagList;
                        if (openingData == null)
                        {
                            openingData = new PropertyTagList(1);
                            baseOpening.Tag = openingData;
                        }

                        if (baseOpening is Brivelin.CyAEC.Elements.BaseOpeningObject && textureIds.Count > 0)
                        {
                            var texture = new TextureMapping();
                            texture.PropsIndex = 0;
                            texture.TexIndex = textureIds[0];

                            openingData.Add(texture);
                        }

                        Context.PostProcessObjectsCount++;
                    }

                    // The final seek to the record end covers both texture paths.
                    reader.BaseStream.Position = startPos + recordSize + textureSize + openingSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Rebuilds Context.Textures from the texture chunk; returns false without touching the
        /// list when there is no Context or no chunk.
        /// </summary>
        internal bool LoadTextures()
        {
            if (Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code655360);
            if (chunk == null)
            {
                return false;
            }

            // Cleared first so a repeated load keeps no entries from an earlier one.
            Context.Textures.Clear();

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32();
                    // Each record ends at startPos + recordSize; the file name fills the space
                    // between the fixed fields and that end.
                    var endPos = startPos + recordSize;

                    var textureId = reader.ReadInt16();
                    reader.ReadInt16();

                    ReadBool(reader);
                    reader.ReadInt32();
                    // The name length is what remains of the record: with the record at 100, size
                    // 48 and the reader at 112, the name is 36 bytes.
                    var nameLength = (int)(endPos - reader.BaseStream.Position);
                    var fileName = ReadTrimmedString(reader, nameLength);

                    //skip aco files
                    if (fileName.Contains(AcoExtension))
                    {
                        // The test is a case-sensitive substring match, so a name with the
                        // extension anywhere in it is left out.
                        continue;
                    }

                    // Each entry keeps the id stored in the record, not the loop index.
                    Context.Textures.Add(new TextureFile(textureId, fileName));
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Walks the records of the Code3145728 chunk and checks that each one with its extra data
        /// fits into the stream; it creates nothing and returns true whenever the chunk exists,
        /// even when the walk stopped early.
        /// </summary>
        internal bool ValidateChunkRecords()
        {
            if (Context == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code3145728);
            if (chunk == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                // The two header ints are read instead of seeking to offset 8; either way the
                // count is read at the same place.
                reader.ReadInt32();
                reader.ReadInt32();

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var recordSize = reader.ReadInt32();

                    reader.ReadInt32();
                    reader.ReadInt32();
                    var extraSize = reader.ReadInt32();

                    // A record spans recordSize + extraSize bytes from its start; the first one
                    // that would run past the end stops the walk after a debug log.
                    if (startPos + recordSize + extraSize > reader.BaseStream.Length)
                    {
                        Logging.Log(this, $"BaseStream exceeded! (-> {MethodBase.GetCurrentMethod().Name})", LoggingType.Debug);
                        break;
                    }

                    reader.BaseStream.Position = startPos + recordSize + extraSize;
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the placed-object chunk of one building into Context.Objects, groups with their
        /// children; the objects are only collected here, not inserted into the document.
        /// </summary>
        internal bool ImportObjects(Brivelin.CyCore.Document document, int buildingIndex)
        {
            if (document == null)
            {
                return false;
            }

            var chunk = LocateChunk(196608u + (uint)(buildingIndex * 16));
            if (chunk == null)
            {
                return true;
            }

            var reader = chunk.OpenRead();
            try
            {
                // Header: three ints, 28 bytes, 13 bytes and an int, then the object count and the
                // size of an extension record that is stepped over before the first object.
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                SkipTwentyEightBytes(reader);
                reader.BaseStream.Position += 13;
                reader.ReadInt32();

                var count = reader.ReadInt32();
                var extensionSize = reader.ReadInt32(); // size of extension record
                reader.ReadSingle();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.BaseStream.Position += 4;
                reader.BaseStream.Position += extensionSize;

                for (var i = 0; i < count; i++)
                {
                    // Top-level objects get a null parent, which makes ReadObject move them by
                    // Origin.
                    ReadObject(reader, buildingIndex, null);
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Walks the Code3145728 chunk records without creating anything; read errors are logged,
        /// and the result is true whenever document and chunk exist.
        /// </summary>
        internal bool SkipChunkRecords(Brivelin.CyCore.Document document)
        {
            if (document == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code3145728);
            if (chunk == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    // Per record: eight bytes, an int, the size, then size bytes. No bounds check
                    // is made here; a read past the end throws and is logged.
                    reader.BaseStream.Position += 8;
                    reader.ReadInt32();
                    var recordSize = reader.ReadInt32();
                    reader.BaseStream.Position += recordSize;
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Applies room label records to rooms created earlier: text angle and data, label flags, a
        /// manual offset and the room name. Rooms are found through the wall segment tags written
        /// by ReadAndCreateWall, so walls are imported first.
        /// </summary>
        internal bool ImportRoomLabels(Brivelin.CyCore.Document document)
        {
            if (document == null)
            {
                return false;
            }

            var chunk = LocateChunk(Code1703936);
            if (chunk == null)
            {
                return false;
            }

            if (Brivelin.CyAEC.AECManager.GetEnvironment(document) == null)
            {
                return false;
            }

            var reader = chunk.OpenRead();
            try
            {
                reader.BaseStream.Position = 8;

                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var startPos = reader.BaseStream.Position;
                    var headerSize = reader.ReadInt32();

                    reader.BaseStream.Position += 4;

                    // A label record spans headerSize + nameSize + polySize bytes from its start;
                    // every skip below uses that total.
                    var foil = Context.FindFoilByStoryId(reader.ReadInt32());

                    var nameSize = reader.ReadInt32();
                    var polySize = reader.ReadInt32(); // size of cut-out polygon data

                    if (foil == null)
                    {
                        reader.BaseStream.Position = startPos + headerSize + nameSize + polySize;
                        continue;
                    }

                    var roomId = reader.ReadInt32();

                    // FindRoom scans the walls on this foil for a segment binding with this room
                    // id.
                    var room = FindRoom(foil, roomId);

                    var roomProps = room?.Props;
                    if (room == null || roomProps == null)
                    {
                        reader.BaseStream.Position = startPos + headerSize + nameSize + polySize;
                        continue;
                    }

                    // The room's child text carries the label; rooms without it, or without its
                    // property objects, are passed over.
                    var roomText = room.FindChildText();
                    var childTextProps = roomText?.ChildTextProps;
                    var textProps = roomText?.TextProps;
                    if (roomText == null || childTextProps == null || textProps == null)
                    {
                        reader.BaseStream.Position = startPos + headerSize + nameSize + polySize;
                        continue;
                    }

                    // Hide current room text (auto-placed)
                    document.ViewManRemove(roomText, false);

                    // Update text properties angle & offset
                    var textData = ReadTextData(reader, out var angle);
                    // The angle and text data from the record replace the current ones; the font
                    // is rebuilt after the copy.
                    textProps.Angle = angle;
                    textProps.TextData.CopyValuesFrom(textData);
                    textProps.CreateFontObject();

                    // Update label properties
                    var labelProps = room.LabelProps;
                    // Label flags are converted by GetRoomLabelFlags; without label properties the
                    // int is stepped over so the offset is still read from the right place.
                    if (labelProps != null)
                    {
                        labelProps.RoomLabels = GetRoomLabelFlags(reader.ReadInt32());
                    }
                    else
                    {
                        reader.BaseStream.Position += 4;
                    }

                    var offset = ReadVector2(reader);

                    // AutoPlace is turned off before the move, so the text stays at Origin plus
                    // the stored offset.
                    childTextProps.AutoPlace = false;
                    roomText.Transformation.MoveTo(new Vector2(Origin) + offset);

                    reader.BaseStream.Position += 4;
                    reader.BaseStream.Position += 4;

                    // Set room name
                    reader.BaseStream.Position = startPos + headerSize;
                    // The name lies right after the header, so the reader jumps back to it instead
                    // of reading on.
                    roomProps.ObjectName = ReadTrimmedString(reader, nameSize);

                    reader.BaseStream.Position = startPos + headerSize + nameSize + polySize;

                    // FireAppliedData runs while the text is out of the view, which it rejoins
                    // afterwards.
                    roomText.FireAppliedData(null);

                    document.ViewManInsert(roomText, false);
                }
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Project origin added to file coordinates; zero when there is no Context or ProjectInfo,
        /// leaving positions as stored.
        /// </summary>
        private Vector3 Origin
        {
            get
            {
                if (Context != null && Context.ProjectInfo != null)
                {
                    return Context.ProjectInfo.Origin;
                }

                return Vector3.zeroVector;
            }
        }

        /// <summary>
        /// Creates one story from a story subchunk, then its walls. Fills entry.StoryID and
        /// entry.StoryRef. Any exception is logged and gives false, which stops the caller's story
        /// loop.
        /// </summary>
        private bool ReadAndCreateStory(Brivelin.CyCore.Document document, Brivelin.CyAEC.Model.BBuilding building, AcpChunk chunk, StoryEntry entry)
        {
            var reader = chunk.OpenRead();
            try
            {
                // The first int is the offset of the wall list record inside this subchunk; the
                // story header is read first and the reader jumps there afterwards.
                var childOffset = reader.ReadInt32(); //rec addr
                reader.BaseStream.Position += 4; //0
                reader.ReadByte();
                // The story id is a single byte, stored in the entry.
                var storyId = reader.ReadByte();
                entry.StoryID = storyId;

                var elevation = reader.ReadSingle(); // Elevation
                var levelLimit = reader.ReadSingle();
                reader.ReadSingle();
                var ceilingHeight = reader.ReadSingle(); // Ceiling height preset
                reader.ReadSingle();
                var floorHeight = reader.ReadSingle(); // Floor height preset

                reader.ReadSingle();
                // The story name is a 32-byte field at the fixed offset 424.
                reader.BaseStream.Position = 424;

                var name = ReadTrimmedString(reader, 32);

                var storyInfo = new Brivelin.CyAEC.Model.StoryProperties();
                storyInfo.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs());

                storyInfo.CeilingHeightPreset = Brivelin.CyMath.Util.Round(ceilingHeight);
                storyInfo.FloorHeightPreset = Brivelin.CyMath.Util.Round(floorHeight);
                storyInfo.Level = Brivelin.CyMath.Util.Round(elevation);
                // Height is the rounded level limit minus the rounded elevation: elevation 2.8 and
                // limit 5.55 give 2.75.
                storyInfo.Height = Brivelin.CyMath.Util.Round(levelLimit) - storyInfo.Level;
                storyInfo.ObjectName = name;

                // The story is inserted into the building's foil and added to the building before
                // walls are read, because walls take their level and height from it.
                var story = new Brivelin.CyAEC.Model.BStory(document, building, storyInfo, storyInfo.Level, true);

                document.Insert(story, building.Foil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                building.AddStory(story);

                entry.StoryRef = story;

                // Wall list record: size, four bytes, wall count; the walls start at childOffset +
                // childSize.
                reader.BaseStream.Position = childOffset;

                var childSize = reader.ReadInt32();
                reader.BaseStream.Position += 4;
                var wallCount = reader.ReadInt32();
                reader.BaseStream.Position = childOffset + childSize;

                var text = ResourceHelper.GetString("strDocLoadProgressCreateAECModel");
                for (var i = 0; i < wallCount; i++)
                {
                    // OverallValue counts walls across all stories; the text shows value and
                    // maximum, such as 12/40.
                    if (ProgressDialog != null)
                    {
                        ProgressDialog.OverallValue++;

                        ProgressDialog.OverallText = $"{text} ({ProgressDialog.OverallValue}/{ProgressDialog.OverallMaximum})";
                    }

                    // A false result, which ReadAndCreateWall gives only for missing inputs or an
                    // unreadable stream, stops this story's walls.
                    if (!ReadAndCreateWall(document, story, reader))
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, "ReadAndCreateStory", exception, LoggingType.Error);
                return false;
            }
            finally
            {
                chunk.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads one wall record and its per-side segment records, creates a BaseWall on the
        /// story's current foil and tags it with the segment bindings. Leaves the reader at the end
        /// of the last segment, where the next wall record starts.
        /// </summary>
        private bool ReadAndCreateWall(Brivelin.CyCore.Document document, Brivelin.CyAEC.Model.BStory story, BinaryReader reader)
        {
            if (document == null || story == null || reader == null || !reader.BaseStream.CanRead)
            {
                return false;
            }

            var startPos = reader.BaseStream.Position;
            var recordSize = reader.ReadInt32(); // SYSREC size
            reader.BaseStream.Position += 4;
            var wallStart = ReadVector2(reader);
            var wallEnd = ReadVector2(reader);
            reader.ReadInt32();
            var wallKind = reader.ReadInt32(); // 1 Normal, 2/3 Special, 4/5 Partition, 6 Curtain
            var thickness = reader.ReadSingle();
            SkipFortySevenBytes(reader);
            ReadBool(reader);
            // The sum of the four side counts sizes the tag list: counts 2, 1, 0, 3 give 6
            // bindings.
            var textureCounts = new int[4] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() }; // Texture counts
            ReadBool(reader);
            ReadColorFloats(reader);
            var fillColor = ReadColorFloats(reader);
            var fillPattern = reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            // The segment records follow the fixed wall record.
            reader.BaseStream.Position = startPos + recordSize;

            var texIDs = new PropertyTagList(textureCounts[0] + textureCounts[1] + textureCounts[2] + textureCounts[3]);

            for (var side = 0; side <= 3; side++)
            {
                for (var segment = 0; segment < textureCounts[side]; segment++)
                {
                    var segmentStart = reader.BaseStream.Position;
                    var data = new WallSegmentBinding();
                    data.PropsIndex = 0;
                    data.WallSideIndex = side;
                    data.WallSegmentIndex = segment;

                    // Each segment carries its own size; after reading, the reader jumps to
                    // segmentStart + segmentSize, so the fields of larger segments never misalign
                    // the next one.
                    var segmentSize = reader.ReadInt32();
                    reader.BaseStream.Position += 4;
                    // RoomID links the segment to a room; FindRoom in ImportRoomLabels depends on
                    // it.
                    data.RoomID = reader.ReadInt32();
                    // The two points are read and moved but not kept.
                    ReadVector2(reader).Translate(Origin.x, Origin.y);
                    reader.ReadInt32();
                    reader.ReadInt32();
                    ReadVector2(reader).Translate(Origin.x, Origin.y);
                    reader.ReadInt32();
                    reader.ReadInt32();
                    // Floor and segment texture mappings are read from the stream, with a 47-byte
                    // block between them.
                    data.FloorTexProps = new TextureMapping(reader);
                    SkipFortySevenBytes(reader);
                    data.SegmentTexProps = new TextureMapping(reader);
                    ReadBool(reader);
                    ReadBool(reader);
                    data.LineColor = ReadColorFloats(reader);
                    // Larger segments: above 205 bytes one more int, from 245 bytes a further
                    // block of flags and values; all are read and dropped.
                    if (segmentSize > 205)
                    {
                        reader.ReadInt32();
                    }

                    if (segmentSize >= 245)
                    {
                        reader.ReadInt32();
                        ReadBool(reader);
                        reader.ReadSingle();
                        ReadBool(reader);
                        reader.ReadSingle();
                        ReadBool(reader);
                        reader.ReadSingle();
                        reader.ReadUInt32();
                        reader.ReadUInt32();
                    }

                    texIDs.Add(data);
                    reader.BaseStream.Position = segmentStart + segmentSize;
                }
            }

            var type = Brivelin.CyAEC.Elements.WallType.eWall;

            // Kinds not listed here, including 1, keep eWall.
            if (wallKind == 2 || wallKind == 3)
            {
                type = Brivelin.CyAEC.Elements.WallType.eSpecialWall;
            }
            else if (wallKind == 4 || wallKind == 5)
            {
                type = Brivelin.CyAEC.Elements.WallType.ePartitionWall;
            }
            else if (wallKind == 6)
            {
                type = Brivelin.CyAEC.Elements.WallType.eCurtainWall;
            }

            // Wall properties are looked up for the chosen type; missing wall or layout properties
            // are created from defaults, wall properties at index 0 and layout properties at the
            // end.
            var propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)type);
            var wallInfo = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
            if (wallInfo == null)
            {
                wallInfo = new Brivelin.CyAEC.Elements.Wall.BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)type, true);

                wallInfo.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(wallInfo, false));

                propsList.Insert(0, wallInfo);
            }

            // The wall follows the story height automatically, starting from the story's current
            // height.
            wallInfo.Thickness = Brivelin.CyMath.Util.Round(thickness);
            wallInfo.AutoHeight = true;
            wallInfo.Height = story.Height;

            var layer = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties)) as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties;

            if (layer == null)
            {
                layer = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)type, true);

                layer.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(layer, false));

                propsList.Add(layer);
            }

            // The layout is adjusted to the rounded thickness before the wall is created with it.
            layer.AdjustLayout(wallInfo.Thickness);

            // Both wall ends sit on the story level and are moved by Origin.
            var baseWallStart = new Vector3(wallStart.x, wallStart.y, story.Level);
            baseWallStart.Translate(Origin);

            var baseWallEnd = new Vector3(wallEnd.x, wallEnd.y, story.Level);
            baseWallEnd.Translate(Origin);

            var baseWall = new Brivelin.CyAEC.Elements.BaseWall(document, story, baseWallStart, baseWallEnd, 0, 0, propsList);

            // The wall is added to the foil's object list directly rather than through
            // document.Insert.
            story.CurrentFoil.AddBaseObject(baseWall);

            // The first layout layer's material takes the fill colour and the fill and hatch style
            // derived from the pattern number.
            var material = baseWall.LayoutProps.Layers[0].Material as Brivelin.CyAEC.Materials.AECMaterial;
            if (material != null)
            {
                material.FillStyle.FillColor = fillColor;
                material.FillStyle.FillStyle = GetFillStyle(fillPattern);
                material.FillStyle.HatchStyle = GetHatchStyle(fillPattern);
            }

            baseWall.Tag = texIDs;

            Context.PostProcessObjectsCount++;

            return true;
        }

        /// <summary>
        /// Reads one door record and inserts a BaseDoor into the wall at its position. The story is
        /// used only by AddFloorHeight; with a null story the parapet height stays as stored.
        /// </summary>
        private void ReadDoor(Brivelin.CyCore.Document document, Brivelin.CyAEC.Model.BStory story, BinaryReader reader)
        {
            if (document == null || Context == null || reader == null || !reader.BaseStream.CanRead)
            {
                return;
            }

            var startPos = reader.BaseStream.Position;
            var recordSize = reader.ReadInt32(); // SYSREC size
            reader.BaseStream.Position += 4;

            var env = Brivelin.CyAEC.AECManager.GetEnvironment(document);
            // A missing foil is not checked yet, so the fields that follow are still read; the
            // record is passed over once extraSize is known.
            var refFoil = Context.FindFoilByStoryId(reader.ReadInt32()); // target foil
            // Without a foil the position z falls back to 0.
            var position = new Vector3(ReadVector2(reader), refFoil?.WorkingPlane.PlanePoint.z ?? 0);
            position.Translate(Origin);

            SkipFloatRecords(reader, 1);
            // Door properties are copies of the registered defaults; a type without them, or
            // without door properties among them, ends the method.
            var props = CopyOfDefaults(typeof(Brivelin.CyAEC.Elements.BaseDoor));
            if (props == null)
            {
                return;
            }

            var baseProperties = props.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseDoorProperties)) as Brivelin.CyAEC.Elements.Openings.BaseDoorProperties;
            if (baseProperties == null)
            {
                return;
            }

            // The fixed-size fields before width and height are stepped over.
            SkipFloats(reader, 2);
            SkipFloatRecords(reader, 3);
            SkipFloats(reader, 3);
            SkipFloats(reader, 2);
            SkipInt32s(reader, 2);

            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).Width = Brivelin.CyMath.Util.Round(reader.ReadSingle());
            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).Height = Brivelin.CyMath.Util.Round(reader.ReadSingle());

            // Opening direction and hinge side go into a DoorOpeningSetup stored as the door's
            // tag.
            var setup = new DoorOpeningSetup(true);
            setup.PropsIndex = 0;
            setup.OpensInside = reader.ReadBoolean();
            setup.LeftHinge = reader.ReadBoolean();

            var extraSize = reader.ReadInt32();
            if (refFoil == null || env == null)
            {
                // Door records span recordSize + extraSize bytes from their start.
                reader.BaseStream.Position = startPos + recordSize + extraSize;
                return;
            }

            // Fields depend on the record size: 90 bytes or more add one float, 146 or more a
            // block ending in the parapet height, to which the floor height preset is added.
            if (recordSize >= 90)
            {
                SkipFloats(reader, 1);
            }

            if (recordSize >= 146)
            {
                SkipFloats(reader, 1);
                SkipBytes(reader, 44);
                SkipFloats(reader, 1);
                ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).ParapetHeight = AddFloorHeight(story, Brivelin.CyMath.Util.Round(reader.ReadSingle()));

                position.z += ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).ParapetHeight + 0.5 * ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).Height;
            }
            else
            {
                ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).ParapetHeight = 0;

                // Smaller records have no parapet height; the door centre sits half its height
                // above the plane: plane z 3.0 and height 2.0 give z 4.0.
                position.z += ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).ParapetHeight + 0.5 * ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)baseProperties).Height;
            }

            // The wall is searched at the 2D position on the same foil; without a wall no door is
            // made.
            var wall = env.GetObjectAtPos(Brivelin.CyAEC.Model.ObjectSearchScope.eAll, refFoil, typeof(Brivelin.CyAEC.Elements.BaseWall), new Vector2(position)) as Brivelin.CyAEC.Elements.BaseWall;
            if (wall == null)
            {
                reader.BaseStream.Position = startPos + recordSize + extraSize;
                return;
            }

            // The door faces along the wall's left side normal, and its Z rotation is derived from
            // that normal.
            var wallNormal = wall.WallSides[Brivelin.CyAEC.Elements.Wall.WallSideType.eLEFT].GetNormal();

            var transform = new Transform3D();
            transform.RotateZ(Brivelin.CyAEC.Elements.BaseOpening.GetNormalRotationZ(wallNormal));
            transform.MoveTo(position);

            var doorObject = new Brivelin.CyAEC.Elements.BaseDoor(document, wall, transform, wallNormal, props, false);
            // The setup tag is counted for post-processing.
            doorObject.Tag = new PropertyTagList(setup);
            Context.PostProcessObjectsCount++;

            // Add door to wall
            wall.AddChildElement(doorObject, false);
            // The door is shown in plan and iso when representation properties exist, then
            // inserted on the foil.
            var door = doorObject.DoorRepresentationProps;
            if (door != null)
            {
                door.RepresentationType = Brivelin.CyAEC.Elements.Openings.OpeningRepresentationType.eOpeningPlanAndIso;
            }

            document.Insert(doorObject, refFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

            reader.BaseStream.Position = startPos + recordSize + extraSize;
        }

        /// <summary>
        /// Reads one opening record, creates a window, roof window or window construction through
        /// CreateOpening and assigns its texture ids. Layout: fixed part, extraSize bytes of
        /// opening data, then textureOffset bytes holding the texture id list.
        /// </summary>
        private void ReadOpening(Brivelin.CyCore.Document document, BinaryReader reader)
        {
            if (document == null || Context == null || reader == null || !reader.BaseStream.CanRead)
            {
                return;
            }

            var startPos = reader.BaseStream.Position;
            var recordSize = reader.ReadInt32(); // SYSREC size
            reader.BaseStream.Position += 4;
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadSingle();
            reader.ReadSingle();
            var textureOffset = reader.ReadInt32();
            // The opening record spans recordSize + textureOffset + extraSize bytes from its
            // start.
            var extraSize = reader.ReadInt32(); // Size of additional data entry

            var story = Context.FindStoryById(reader.ReadInt32());
            var refFoil = story?.CurrentFoil;

            if (story == null || refFoil == null)
            {
                reader.BaseStream.Position = startPos + recordSize + textureOffset + extraSize;
                return;
            }

            // The position lies on the story's working plane, moved by Origin; CreateOpening adds
            // the parapet offset.
            var position = new Vector3(ReadVector2(reader), refFoil.WorkingPlane.PlanePoint.z);
            position.Translate(Origin);
            ReadBool(reader);

            var openingObject = CreateOpening(document, reader, story, position);
            // The texture list is found at startPos + recordSize + extraSize regardless of what
            // CreateOpening consumed.
            reader.BaseStream.Position = startPos + recordSize + extraSize;

            var ids = ReadTextureIds(reader);  // Texture ID list
            // AssignOpeningTextures does nothing for a null opening or an empty list, but the
            // post-process count rises in every case.
            AssignOpeningTextures(openingObject, ids);

            Context.PostProcessObjectsCount++;
            reader.BaseStream.Position = startPos + recordSize + textureOffset + extraSize;
        }

        /// <summary>
        /// Reads the opening data block and builds a roof window, a wall window or a window
        /// construction, inserted into the document. Returns null when the marker differs or the
        /// environment, a needed properties object, the roof crease or the wall is missing. Vector3
        /// takes null below, so position is the caller's object and its x, y and z are changed in
        /// place.
        /// </summary>
        private Brivelin.CyAEC.Elements.BaseOpening CreateOpening(Brivelin.CyCore.Document document, BinaryReader reader, Brivelin.CyAEC.Model.BStory story, Vector3 position)
        {
            if (document == null || Context == null || reader == null || !reader.BaseStream.CanRead)
            {
                return null;
            }

            var env = Brivelin.CyAEC.AECManager.GetEnvironment(document);
            if (env == null)
            {
                return null;
            }

            Brivelin.CyAEC.Elements.BaseOpening result = null;

            // Only the marker value 65278 leads to an opening; any other value returns null after
            // the marker and one int have been read.
            var marker = reader.ReadInt32();
            reader.ReadInt32();
            if (marker == 65278)
            {
                // Two flags choose the branch: window and roof window give a roof window, window
                // alone a wall window, neither a window construction.
                var isWindow = ReadBool(reader);
                var isRoofWindow = ReadBool(reader);

                reader.ReadUInt32(); // opensFlag

                if (isWindow)
                {
                    if (isRoofWindow)
                    {
                        // Roof window fields before width and height are read and dropped.
                        reader.ReadInt32();
                        ReadBool(reader);
                        ReadBool(reader);
                        ReadBool(reader);
                        ReadBool(reader);

                        reader.ReadSingle();
                        reader.ReadSingle();
                        reader.ReadSingle();
                        reader.ReadSingle();
                        var width = reader.ReadSingle(); // winWidth
                        var height = reader.ReadSingle(); // winHeight
                        reader.ReadSingle();

                        // The symbol name is length-prefixed.
                        var nameLength = reader.ReadInt32();
                        var symbolName = ReadTrimmedString(reader, nameLength);

                        // Create a new roof window object
                        var propsList = CopyOfDefaults(typeof(Brivelin.CyAEC.Elements.BaseRoofWindow));
                        // Properties come from copies of the registered roof window defaults.
                        if (propsList == null)
                        {
                            return null;
                        }

                        var properties = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties)) as Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties;
                        if (properties == null)
                        {
                            return null;
                        }

                        ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).Width = Brivelin.CyMath.Util.Round(width);
                        ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).Height = Brivelin.CyMath.Util.Round(height);

                        // The file name is lower-cased before the extension swap, so Replace also
                        // matches a stored upper-case extension: a name ending in Win01.ACO
                        // becomes win01.cyg, combined with CadvillaFolder.
                        var fileName = Path.GetFileName(symbolName).ToLower();
                        var objectFile = Path.Combine(CadvillaFolder, fileName.Replace(AcoExtension, CygExtension));
                        var category = Brivelin.CyUtil.IO.IOManager.IOCategories[Brivelin.CyAEC.AECCategoryType.eOpSymbolsRoofWindow];

                        // A relative path is resolved through the roof window symbol category when
                        // that category exists; otherwise the combined path is used as it is.
                        if (Brivelin.CyUtil.IO.PathListItem.IsRelativePath(objectFile) && category != null)
                        {
                            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ObjectFile = category.DefaultPaths.GetAbsolutePath(objectFile);
                        }
                        else
                        {
                            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ObjectFile = objectFile;
                        }

                        Vector3 surfaceNormal = null;
                        FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease roofCrease = null;

                        // Searches every roof crease of the story's building for a surface polygon
                        // containing the position; the first match supplies the crease and the
                        // inverted plane normal.
                        foreach (Brivelin.CyCore.IBaseObject item in env.GetObjects(Brivelin.CyAEC.Model.ObjectSearchScope.eAll, story.Building, typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease), true))
                        {
                            var currentCrease = (FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease)item;
                            var creaseReference = ((Brivelin.CyAEC.Elements.Roof.RoofCrease)currentCrease.CreaseProperties.Data).CreaseReference as Brivelin.CyRoof.CyRoofCrease;

                            if (creaseReference != null && creaseReference.Surfaces.Count > 0)
                            {
                                foreach (Brivelin.CyMath.Geo3D.Poly3 surface in creaseReference.Surfaces)
                                {
                                    if (surface.IsPointInside(position, true, true))
                                    {
                                        surfaceNormal = surface.GetPolygonPlane().Normal.Inverted();
                                        roofCrease = currentCrease;
                                        break;
                                    }
                                }
                            }

                            if (roofCrease != null)
                            {
                                break;
                            }
                        }

                        // A roof window outside every roof surface is not created.
                        if (roofCrease == null)
                        {
                            return null;
                        }

                        // The roof shape is taken out of the view while the window is attached and
                        // inserted, then put back.
                        document.ViewManRemove(roofCrease.ParentRoofShape, false);

                        // Create a new roof window and add it to the roof
                        var transform = new Transform3D();
                        // The window's Z rotation comes from the surface normal; it is then moved
                        // to the position.
                        transform.RotateZ(Brivelin.CyAEC.Elements.BaseOpening.GetNormalRotationZ(surfaceNormal));
                        transform.MoveTo(position);

                        var roofWindow = new Brivelin.CyAEC.Elements.BaseRoofWindow(document, roofCrease.ParentRoofShape, transform, surfaceNormal, propsList, false);

                        roofCrease.ParentRoofShape.AddChildElement(roofWindow, false);

                        document.Insert(roofWindow, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);
                        document.ViewManInsert(roofCrease.ParentRoofShape, false);

                        result = roofWindow;
                    }
                    else
                    {
                        // Wall windows also use copies of the registered defaults and need both
                        // window and sill properties.
                        var propsList = CopyOfDefaults(typeof(Brivelin.CyAEC.Elements.BaseWindow));
                        if (propsList == null)
                        {
                            return null;
                        }

                        var properties = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseWindowProperties)) as Brivelin.CyAEC.Elements.Openings.BaseWindowProperties;
                        var sillData = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.SillProperties)) as Brivelin.CyAEC.Elements.Openings.SillProperties;
                        if (properties == null || sillData == null)
                        {
                            return null;
                        }

                        // Four flags: swap inside/out, swap left/right, inside sill and outside
                        // sill; a set sill flag gives a solid sill, a clear one a bevelled sill.
                        var swapInsideOut = ReadBool(reader);
                        var swapLeftRight = ReadBool(reader);
                        var hasInsideSill = ReadBool(reader);
                        var hasOutsideSill = ReadBool(reader);
                        sillData.Inside.Type = hasInsideSill ? Brivelin.CyAEC.Elements.Openings.SillType.eSOLID : Brivelin.CyAEC.Elements.Openings.SillType.eBEVELED;
                        sillData.Outside.Type = hasOutsideSill ? Brivelin.CyAEC.Elements.Openings.SillType.eSOLID : Brivelin.CyAEC.Elements.Openings.SillType.eBEVELED;

                        ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).Width = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                        ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).Height = Brivelin.CyMath.Util.Round(reader.ReadSingle());
                        ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ParapetHeight = AddFloorHeight(story, Brivelin.CyMath.Util.Round(reader.ReadSingle()));

                        // The window centre sits half its height above the parapet, which already
                        // includes the floor height preset: parapet 0.9, preset 0.15 and height
                        // 1.2 give 1.65 above the plane.
                        position.z += ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ParapetHeight + 0.5 * ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).Height;
                        // The symbol name follows and is handled as in the roof window branch.
                        var nameLength = reader.ReadInt32();

                        var fileName = Path.GetFileName(ReadTrimmedString(reader, nameLength)).ToLower();
                        var objectFile = Path.Combine(CadvillaFolder, fileName.Replace(AcoExtension, CygExtension));

                        var category = Brivelin.CyUtil.IO.IOManager.IOCategories[Brivelin.CyAEC.AECCategoryType.eOpSymbolsWindow];
                        if (Brivelin.CyUtil.IO.PathListItem.IsRelativePath(objectFile) && category != null)
                        {
                            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ObjectFile = category.DefaultPaths.GetAbsolutePath(objectFile);
                        }
                        else
                        {
                            ((Brivelin.CyAEC.Elements.Openings.OpeningObjectProperties)properties).ObjectFile = objectFile;
                        }

                        // Two length-prefixed blocks are stepped over by their stored lengths.
                        var windowSymbolLength = reader.ReadInt32();
                        reader.BaseStream.Position += windowSymbolLength;
                        var masterSymbolLength = reader.ReadInt32();
                        reader.BaseStream.Position += masterSymbolLength;

                        // Closest wall
                        var wall = env.GetObjectAtPos(Brivelin.CyAEC.Model.ObjectSearchScope.eAll, story.CurrentFoil, typeof(Brivelin.CyAEC.Elements.BaseWall), new Vector2(position)) as Brivelin.CyAEC.Elements.BaseWall;
                        // The wall found at the 2D position on the story's foil hosts the window;
                        // without one nothing is created.
                        if (wall == null)
                        {
                            return null;
                        }

                        // Determine wall left side normal (which is the front side).
                        var wallNormal = wall.WallSides[Brivelin.CyAEC.Elements.Wall.WallSideType.eLEFT].GetNormal();

                        // The position is projected onto the wall centre line in x and y, keeping
                        // the raised z, so the window sits in the wall's middle.
                        var perpendicularPoint = wall.CenterLine.PerpendicularPoint(position);

                        position.x = perpendicularPoint.x;
                        position.y = perpendicularPoint.y;

                        var transform = new Transform3D();

                        transform.RotateZ(Brivelin.CyAEC.Elements.BaseOpening.GetNormalRotationZ(wallNormal));
                        transform.MoveTo(position);

                        var window = new Brivelin.CyAEC.Elements.BaseWindow(document, wall, transform, wallNormal, propsList, false);

                        // The swap flags are stored in a DoorOpeningSetup tag.
                        var openingData = new DoorOpeningSetup();
                        openingData.PropsIndex = 0;
                        openingData.SwapLeftRight = swapLeftRight;
                        openingData.SwapInsideOut = swapInsideOut;

                        window.Tag = new PropertyTagList(openingData);

                        wall.AddChildElement(window, false);

                        // Create sill text
                        var winSillTextProps = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyAEC.Elements.Openings.BSillText), 0);
                        // Sill text is created only when the representation properties show sill
                        // text; representation type is then set to plan and iso.
                        winSillTextProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(winSillTextProps, false));

                        var winRepProps = window.WindowRepresentationProps;
                        if (winRepProps != null && winRepProps.ShowSillText)
                        {
                            new Brivelin.CyAEC.Elements.Openings.BSillText(document, window, null, winSillTextProps);
                        }

                        if (winRepProps != null)
                        {
                            winRepProps.RepresentationType = Brivelin.CyAEC.Elements.Openings.OpeningRepresentationType.eOpeningPlanAndIso;
                        }

                        document.Insert(window, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                        result = window;
                    }
                }
                else
                {
                    // Create a new window construction object
                    var propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseWindowConstruction), 0);
                    // Window constructions use the list returned by FindBasePropertiesList
                    // directly and need both construction and sill properties.
                    if (propsList == null)
                    {
                        return null;
                    }

                    var properties = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties)) as Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties;
                    var sillData = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.SillProperties)) as Brivelin.CyAEC.Elements.Openings.SillProperties;
                    if (properties == null || sillData == null)
                    {
                        return null;
                    }

                    var constructionProps = (Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstructionProperties)properties;

                    // afmLength stays 0 except for type 10, where it sizes the construction text
                    // read at the end.
                    var afmLength = 0;
                    reader.ReadChars(15);

                    // Every type branch consumes 320 bytes in all, the same as the default skip,
                    // so the fields after the switch are found at the same place for every type.
                    var afmType = reader.ReadInt32();
                    reader.BaseStream.Position += 4;
                    switch (afmType)
                    {
                        case 3:
                            {
                                // Values are stored scaled by 100 and rounded to 5 decimals after
                                // scaling: 120.0 becomes 1.2.
                                constructionProps.Height = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                constructionProps.Width = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                var depthOffset = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                var overlap = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                reader.BaseStream.Position += 8;
                                reader.BaseStream.Position += 280;

                                // Type 3 passes depthOffset and overlap to SetupConstruction as
                                // arch rises; when both are near zero the casement stays
                                // rectangular.
                                if (constructionProps.Height < MinConstructionHeight)
                                {
                                    constructionProps.Height = MinConstructionHeight;
                                }

                                SetupConstruction(constructionProps.Construction, constructionProps.Width, constructionProps.Height, depthOffset, overlap);

                                break;
                            }
                        case 5:
                            {
                                var height1 = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                var height2 = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                // Type 5 uses the larger of two heights and partDepth as top rise:
                                // heights 1.1 and 1.4 give 1.4.
                                constructionProps.Height = Brivelin.CyMath.Util.Max(height1, height2);
                                constructionProps.Width = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                var partDepth = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                reader.BaseStream.Position += 88;
                                reader.BaseStream.Position += 200;

                                if (constructionProps.Height < MinConstructionHeight)
                                {
                                    constructionProps.Height = MinConstructionHeight;
                                }

                                SetupConstruction(constructionProps.Construction, constructionProps.Width, constructionProps.Height, partDepth, 0.0);

                                break;
                            }
                        case 6:
                            {
                                constructionProps.Width = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                reader.BaseStream.Position += 16;

                                var sideHeight = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                reader.BaseStream.Position += 32;

                                var leftFlag = reader.ReadInt32();
                                reader.BaseStream.Position += 28;

                                var rectangleHeight = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                reader.BaseStream.Position += 16;

                                reader.BaseStream.Position += 8;

                                var topHeight = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                reader.BaseStream.Position += 24;
                                var rightFlag = reader.ReadInt32();

                                reader.BaseStream.Position += 12;

                                reader.BaseStream.Position += 144;

                                // Type 6 height is the rectangle height, plus side height when
                                // leftFlag is set and top height when rightFlag is set: 1.2 with
                                // side 0.3 and only leftFlag set gives 1.5.
                                constructionProps.Height = rectangleHeight;
                                if (leftFlag != 0)
                                {
                                    constructionProps.Height += sideHeight;
                                }
                                if (rightFlag != 0)
                                {
                                    constructionProps.Height += topHeight;
                                }
                                // Each type clamps the height to MinConstructionHeight before
                                // sizing.
                                if (constructionProps.Height < MinConstructionHeight)
                                {
                                    constructionProps.Height = MinConstructionHeight;
                                }

                                SetupConstruction(constructionProps.Construction, constructionProps.Width, constructionProps.Height, 0.0, 0.0);

                                break;
                            }
                        case 10:
                            {
                                reader.BaseStream.Position += 4;
                                afmLength = reader.ReadInt32(); // size of extra record (loaded below)

                                constructionProps.Height = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                                constructionProps.Width = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                                reader.BaseStream.Position += 16;

                                reader.BaseStream.Position += 280;

                                if (constructionProps.Height < MinConstructionHeight)
                                {
                                    constructionProps.Height = MinConstructionHeight;
                                }

                                SetupConstruction(constructionProps.Construction, constructionProps.Width, constructionProps.Height, 0.0, 0.0);

                                break;
                            }
                        default:
                            // Other types are stepped over and keep the registered construction.
                            reader.BaseStream.Position += 320;
                            break;
                    }

                    // Skip to parapet height
                    reader.BaseStream.Position += 8;

                    // The parapet height is stored scaled like the other values; the floor height
                    // preset is added, and the centre height is parapet plus half the height.
                    var parapetHeight = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                    constructionProps.ParapetHeight = AddFloorHeight(story, parapetHeight);

                    position.z += constructionProps.ParapetHeight + 0.5 * constructionProps.Height;

                    // Skip to sill type
                    reader.BaseStream.Position += 80;

                    // Load sill types
                    long sillFlag = reader.ReadInt32();
                    // One flag sets both sills: 0 gives solid sills, any other value bevelled
                    // ones.
                    sillData.Inside.Type = (sillFlag == 0L) ? Brivelin.CyAEC.Elements.Openings.SillType.eSOLID : Brivelin.CyAEC.Elements.Openings.SillType.eBEVELED;
                    sillData.Outside.Type = (sillFlag == 0L) ? Brivelin.CyAEC.Elements.Openings.SillType.eSOLID : Brivelin.CyAEC.Elements.Openings.SillType.eBEVELED;

                    reader.BaseStream.Position += 12;
                    var rabbetType = reader.ReadInt32();

                    var baseOpeningProperties = propsList.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseOpeningProperties)) as Brivelin.CyAEC.Elements.Openings.BaseOpeningProperties;
                    if (baseOpeningProperties != null)
                    {
                        // Load rabbet settings
                        baseOpeningProperties.RabbetType = Brivelin.CyAEC.Elements.Openings.RabbetType.eNONE;
                        // Rabbet type 1 gives an outside rabbet, 2 an inside one, anything else
                        // none.
                        if (rabbetType == 1)
                        {
                            baseOpeningProperties.RabbetType = Brivelin.CyAEC.Elements.Openings.RabbetType.eOUTSIDE;
                        }
                        else if (rabbetType == 2)
                        {
                            baseOpeningProperties.RabbetType = Brivelin.CyAEC.Elements.Openings.RabbetType.eINSIDE;
                        }
                    }

                    reader.BaseStream.Position += 12;

                    // Rabbet depth and left, right, top and bottom sizes are five scaled doubles;
                    // without opening properties the same 40 bytes are stepped over.
                    if (baseOpeningProperties != null)
                    {
                        baseOpeningProperties.RabbetDepth = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                        baseOpeningProperties.RabbetLeft = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                        baseOpeningProperties.RabbetRight = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                        baseOpeningProperties.RabbetTop = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                        baseOpeningProperties.RabbetBottom = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                    }
                    else
                    {
                        reader.BaseStream.Position += 40;
                    }

                    reader.BaseStream.Position += 96;

                    reader.BaseStream.Position += 16;

                    reader.BaseStream.Position += 8;

                    if (afmType == 3 || afmType == 5 || afmType == 6)
                    {
                        ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)constructionProps.Construction.Frame).Profile.Depth = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                        ((Brivelin.CyAEC.Elements.OpeningConstruction.FrameBase)constructionProps.Construction.Frame).Profile.Width = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                    }
                    else
                    {
                        // Frame profile depth and width are taken only for types 3, 5 and 6; other
                        // types step over the same 16 bytes.
                        reader.BaseStream.Position += 16;
                    }

                    // Casement offset and overlap are always read; only type 3 uses them, with
                    // fixed profile sizes of 0.04 and 0.06, while types 5 and 6 turn off casement
                    // frames.
                    var casementOffset = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);
                    var casementOverlap = Brivelin.CyMath.Util.Round(0.01 * reader.ReadDouble(), 5);

                    foreach (Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement in constructionProps.Construction.Casements)
                    {
                        if (afmType == 3)
                        {
                            casement.Profile.Depth = 0.04;
                            casement.Profile.Width = 0.06;

                            casement.DepthOffset = casementOffset;
                            casement.Overlap = casementOverlap;
                        }
                        else if (afmType == 5 || afmType == 6)
                        {
                            casement.CreateFrame = false;
                        }
                    }

                    reader.BaseStream.Position += 8;
                    reader.BaseStream.Position += 8;

                    reader.BaseStream.Position += 112;

                    // Both sills get fixed geometry: right angle, no bottom angle, 0.05 depth
                    // extension, no side extension, 0.03 thickness.
                    sillData.Inside.Angle = Math.PI / 2;
                    sillData.Inside.BottomUsesAngle = false;
                    sillData.Inside.ExtendDepth = 0.05;
                    sillData.Inside.ExtendLeft = 0;
                    sillData.Inside.ExtendRight = 0;
                    sillData.Inside.Thickness = 0.03;

                    sillData.Outside.Angle = Math.PI / 2;
                    sillData.Outside.BottomUsesAngle = false;
                    sillData.Outside.ExtendDepth = 0.05;
                    sillData.Outside.ExtendLeft = 0;
                    sillData.Outside.ExtendRight = 0;
                    sillData.Outside.Thickness = 0.03;

                    reader.BaseStream.Position += 40;

                    // Type 10 carries a construction text of afmLength bytes after 136 more bytes.
                    // Its lines are separated by '#'; they are written to a temporary file and
                    // read by the loader registered for the .afm extension, whose result replaces
                    // the construction values.
                    if (afmType == 10 && afmLength > 0)
                    {
                        reader.BaseStream.Position += 136;

                        var constructionLoader = Brivelin.CyUtil.IO.IOManager.FindLoaderByExtension("x.afm") as Brivelin.CyAEC.Elements.OpeningConstruction.IConstructionLoader;
                        if (constructionLoader != null)
                        {
                            var lines = ReadFixedString(reader, afmLength).Split('#');
                            var tempFile = Path.GetTempFileName();
                            File.WriteAllLines(tempFile, lines);

                            var construction = constructionLoader.Load(tempFile);
                            if (construction != null)
                            {
                                constructionProps.Construction.CopyValuesFrom(construction);
                            }
                        }
                        else
                        {
                            // Without such a loader the construction keeps the rectangle from
                            // SetupConstruction and a warning is added.
                            Context.AddWarning(ResourceHelper.GetString("strWarningNoAfmImport"), true);
                        }
                    }

                    // Closest wall
                    var wall = env.GetObjectAtPos(Brivelin.CyAEC.Model.ObjectSearchScope.eAll, story.CurrentFoil, typeof(Brivelin.CyAEC.Elements.BaseWall), new Vector2(position)) as Brivelin.CyAEC.Elements.BaseWall;
                    // Wall search, projection and placement follow the same steps as for wall
                    // windows.
                    if (wall == null)
                    {
                        return null;
                    }

                    // Determine wall left side normal (which is the front side).
                    var normal = wall.WallSides[Brivelin.CyAEC.Elements.Wall.WallSideType.eLEFT].GetNormal();

                    var perpendicularPoint = wall.CenterLine.PerpendicularPoint(position);

                    position.x = perpendicularPoint.x;
                    position.y = perpendicularPoint.y;

                    var transform = new Transform3D();

                    transform.RotateZ(Brivelin.CyAEC.Elements.BaseOpening.GetNormalRotationZ(normal));
                    transform.MoveTo(position);

                    var windowConstruction = new Brivelin.CyAEC.Elements.BaseWindowConstruction(document, wall, transform, normal, propsList, false);

                    // The construction's tag is a DoorOpeningSetup without swap flags.
                    var openingData = new DoorOpeningSetup();
                    openingData.PropsIndex = 0;

                    windowConstruction.Tag = new PropertyTagList(openingData);

                    wall.AddChildElement(windowConstruction, false);

                    // Create sill text
                    var winSillTextProps = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyAEC.Elements.Openings.BSillText), 0);
                    winSillTextProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(winSillTextProps, false));

                    var winRepProps = windowConstruction.WindowRepresentationProps;
                    if (winRepProps != null && winRepProps.ShowSillText)
                    {
                        new Brivelin.CyAEC.Elements.Openings.BSillText(document, windowConstruction, null, winSillTextProps);
                    }

                    if (winRepProps != null)
                    {
                        winRepProps.RepresentationType = Brivelin.CyAEC.Elements.Openings.OpeningRepresentationType.eOpeningPlanAndIso;
                    }

                    document.Insert(windowConstruction, story.CurrentFoil, Brivelin.CyCore.Document.UndoMode.WithoutUndo);

                    result = windowConstruction;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one object record and, for groups, its children. Type 4096 records become a
        /// MeshObjectRef, type 8192 records an ObjectGroupData whose children follow directly and
        /// are read recursively. Any other type is logged and the rest of the record is left
        /// unread.
        /// </summary>
        private void ReadObject(BinaryReader reader, int buildingIndex, ObjectGroupData parent)
        {
            if (reader == null || Context == null)
            {
                return;
            }

            var objectType = reader.ReadInt32(); //type

            if (objectType != 4096 && objectType != 8192)
            {
                Logging.Log(null, "ReadObject", "Wrong object-ID!?", LoggingType.Debug);
                return;
            }

            reader.BaseStream.Position += 8;   // size & next position
            var transformation = ReadMatrix4(reader);
            // Top-level objects get the project origin added to their transformation; children are
            // not moved by Origin.
            if (parent == null)
            {
                transformation.PostTranslate(Origin);
            }

            reader.BaseStream.Position += 13;

            reader.ReadInt32();

            if (objectType == 4096)
            {
                // Mesh record: name length, several values, four bytes, the name, then the texture
                // id list.
                var nameLength = reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadSingle();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.BaseStream.Position += 4;

                var model = new MeshObjectRef(Context, ReadTrimmedString(reader, nameLength));
                model.BuildingIndex = buildingIndex;
                model.Parent = parent;
                model.Transformation.CopyValuesFrom(transformation);
                model.TexIDs = ReadTextureIds(reader);

                // A mesh is added to its parent's object list, if any, and always to
                // Context.Objects.
                if (parent != null)
                {
                    parent.Objects.Add(model);
                }

                Context.Objects.Add(model);

                return;
            }

            if (objectType == 8192)
            {
                // A group stores its child count first; the group goes into Context.Objects, not
                // into its parent's list, and its children name it as Parent.
                var childCount = reader.ReadInt32();
                var nameLength = reader.ReadInt32();
                reader.ReadSingle();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.BaseStream.Position += 4;

                var group = new ObjectGroupData(ReadTrimmedString(reader, nameLength));
                group.BuildingIndex = buildingIndex;
                group.Parent = parent;
                group.Transformation.CopyValuesFrom(transformation);

                Context.Objects.Add(group);

                for (var j = 0; j < childCount; j++)
                {
                    ReadObject(reader, buildingIndex, group);
                }
            }
        }

        /// <summary>
        /// Builds the stair input polygon from the three stored points at the given level and moves
        /// it by Origin. The side of end relative to the line from start to middle sets InputMode:
        /// end on the left gives eRIGHT.
        /// </summary>
        private void SetupStairGeometry(Brivelin.CyAEC.Elements.Stair.BaseStairProperties stairProps, int stairType, Vector2 start, Vector2 middle, Vector2 end, double level)
        {
            stairProps.InputPolygon = new Brivelin.CyMath.Geo3D.Poly3();

            if (end.OnLeftSide(start, middle))
            {
                stairProps.InputMode = Brivelin.CyAEC.Elements.eStairSide.eRIGHT;
            }
            else
            {
                stairProps.InputMode = Brivelin.CyAEC.Elements.eStairSide.eLEFT;
            }

            // Types come in pairs: the even type gives the first stair type named, the odd type
            // the second.
            if (stairType == 0 || stairType == 1) // Straight
            {
                stairProps.StairType = stairType == 0 ? Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT : Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
                stairProps.InputPolygon.Points.Add(new Vector3(middle, level));
            }
            else if (stairType == 2 || stairType == 3)
            {
                stairProps.StairType = stairType == 2 ? Brivelin.CyAEC.Elements.Stair.eStairType.eTURNBACK90 : Brivelin.CyAEC.Elements.Stair.eStairType.eTURNRIGHT90;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
                stairProps.InputPolygon.Points.Add(new Vector3(middle, level));
                stairProps.InputPolygon.Points.Add(new Vector3(end, level));
            }
            else if (stairType == 4 || stairType == 5)
            {
                stairProps.StairType = stairType == 4 ? Brivelin.CyAEC.Elements.Stair.eStairType.eTURNBACK90 : Brivelin.CyAEC.Elements.Stair.eStairType.eTURNRIGHT90;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
                stairProps.InputPolygon.Points.Add(new Vector3(middle, level));
                stairProps.InputPolygon.Points.Add(new Vector3(end, level));

                // The fourth point completes the parallelogram: start (0,0), middle (0,3) and end
                // (2,3) give (2,0); the landing distance is middle to end, 2.
                var p = start + (end - middle);
                stairProps.InputPolygon.Points.Add(new Vector3(p, level));

                stairProps.MinDistanceToNextLanding = middle.GetDistanceTo(end);
            }
            else if (stairType == 6 || stairType == 7) // Quarter Circle
            {
                stairProps.StairType = stairType == 6 ? Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT : Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
                stairProps.InputPolygon.Points.Add(new Vector3(middle, level));
                stairProps.InputPolygon.Points.Add(new Vector3(end, level));
            }
            else if (stairType == 8 || stairType == 9) // Half Circle
            {
                stairProps.StairType = stairType == 8 ? Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT : Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER;
                // Half circle: the centre is start + (end - middle). With start (0,0), middle
                // (0,2) and end (4,2) the centre is (4,0), the angle pi, and the radii |cos pi * 4
                // + sin pi * 2| = 4 and |cos pi * 2 + sin pi * 4| = 2.
                var center = start + (end - middle);

                var angle = (start - center).Angle;
                var distanceToStart = center.GetDistanceTo(start);
                var distanceToEnd = center.GetDistanceTo(end);

                var radiusX = Brivelin.CyMath.Util.Abs(Brivelin.CyMath.Util.Cos(angle) * distanceToStart + Brivelin.CyMath.Util.Sin(angle) * distanceToEnd);
                var radiusY = Brivelin.CyMath.Util.Abs(Brivelin.CyMath.Util.Cos(angle) * distanceToEnd + Brivelin.CyMath.Util.Sin(angle) * distanceToStart);

                // The arc from start to end is discretised, and its points become the polygon.
                foreach (Vector2 point in new Brivelin.CyMath.Geo2D.Arc2(center, radiusX, radiusY, start, end).Discretize(false).Points)
                {
                    stairProps.InputPolygon.Points.Add(new Vector3(point, level));
                }
            }
            else if (stairType == 10 || stairType == 11)
            {
                stairProps.StairType = stairType == 10 ? Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT : Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
                stairProps.InputPolygon.Points.Add(new Vector3(middle, level));
                stairProps.InputPolygon.Points.Add(new Vector3(end, level));

                var p = start + (end - middle);
                stairProps.InputPolygon.Points.Add(new Vector3(p, level));
            }
            else if (stairType == 14 || stairType == 15)
            {
                // Types 14 and 15 get only the start point; ReadStairOutline replaces it with the
                // stored outline relative to that point.
                stairProps.StairType = stairType == 14 ? Brivelin.CyAEC.Elements.Stair.eStairType.eSTRAIGHT : Brivelin.CyAEC.Elements.Stair.eStairType.eWINDER;
                stairProps.InputPolygon.Points.Add(new Vector3(start, level));
            }

            // The move happens here, so ReadStairOutline later works from an already moved start
            // point.
            stairProps.InputPolygon.Translate(Origin);
        }

        /// <summary>
        /// Reads a texture id list: two ints, a count, then count ids. The initial capacity is
        /// clamped between 0 and the number of ints left in the stream, so a large count allocates
        /// nothing ahead; a count of 0 or below gives an empty list.
        /// </summary>
        private static List<int> ReadTextureIds(BinaryReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            reader.ReadInt32();
            reader.ReadInt32();
            var count = reader.ReadInt32();
            var available = (reader.BaseStream.Length - reader.BaseStream.Position) / 4;
            var ids = new List<int>((int)Math.Max(0L, Math.Min((long)count, available)));
            for (var i = 0; i < count; i++)
            {
                ids.Add(reader.ReadInt32());
            }

            return ids;
        }

        /// <summary>
        /// Adds mappings from an opening's texture ids to its tag list. Id 0 textures the opening,
        /// id 1 the inside sill and id 2 the outside sill, which uses id 3 for a BaseOpeningObject.
        /// A BaseOpeningObject with sill properties and ids [7, 8, 9, 10] gets 7, 8 and 10.
        /// </summary>
        private static void AssignOpeningTextures(Brivelin.CyAEC.Elements.BaseOpening opening, List<int> textureIds)
        {
            if (opening == null || textureIds == null || textureIds.Count == 0)
            {
                return;
            }

            var tags = opening.Tag as PropertyTagList;
            if (tags == null)
            {
                tags = new PropertyTagList(textureIds.Count);
                opening.Tag = tags;
            }

            var insideSillIndex = 1;
            var outsideSillIndex = 2;

            if (opening is Brivelin.CyAEC.Elements.BaseOpeningObject)
            {
                var texture = new TextureMapping();
                texture.PropsIndex = 0;
                texture.TexIndex = textureIds[0];
                tags.Add(texture);

                outsideSillIndex = 3;
            }

            // Opening constructions take id 0 at material index 0.
            if (opening is Brivelin.CyAEC.Elements.BaseOpeningConstruction)
            {
                var texture = new TextureMapping();
                texture.PropsIndex = 0;
                texture.MatIndex = 0;
                texture.TexIndex = textureIds[0];
                tags.Add(texture);
            }

            // Sill mappings use the sill's index in the opening's properties, material 0 inside
            // and 1 outside, and are added only when the list is long enough.
            var sill = opening.Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.SillProperties)) as Brivelin.CyAEC.Elements.Openings.SillProperties;
            if (sill != null && insideSillIndex < textureIds.Count)
            {
                var texture = new TextureMapping();
                texture.PropsIndex = opening.Properties.IndexOf(sill);
                texture.MatIndex = 0;
                texture.TexIndex = textureIds[insideSillIndex];
                tags.Add(texture);
            }

            if (sill != null && outsideSillIndex < textureIds.Count)
            {
                var texture = new TextureMapping();
                texture.PropsIndex = opening.Properties.IndexOf(sill);
                texture.MatIndex = 1;
                texture.TexIndex = textureIds[outsideSillIndex];
                tags.Add(texture);
            }
        }

        /// <summary>
        /// Finds a room on the foil by its file room id through the walls' tags: the first
        /// WallSegmentBinding with that id and a valid segment index whose segment is an inside
        /// segment referencing a BRoom. Returns null when none matches.
        /// </summary>
        private static Brivelin.CyAEC.Model.BRoom FindRoom(Brivelin.CyCore.BFoil foil, int roomId)
        {
            if (foil == null)
            {
                return null;
            }

            foreach (Brivelin.CyCore.IBaseObject item in foil.BaseObjectList)
            {
                var wall = item as Brivelin.CyAEC.Elements.BaseWall;
                if (wall == null)
                {
                    continue;
                }

                var tags = wall.Tag as PropertyTagList;
                if (tags == null)
                {
                    continue;
                }

                foreach (ITagItem tag in tags)
                {
                    var binding = tag as WallSegmentBinding;
                    if (binding != null && binding.RoomID == roomId && binding.HasValidSegmentIndex(wall))
                    {
                        var segment = binding.GetWallSegment(wall);
                        if (segment != null && segment.IsInside)
                        {
                            var room = segment.Reference as Brivelin.CyAEC.Model.BRoom;
                            if (room != null)
                            {
                                return room;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>Copies of the default properties of the type: a record's values go into these, the defaults stay.</summary>
        private static Brivelin.CyCore.Collections.BasePropertiesCollList CopyOfDefaults(Type objectType)
        {
            // Returns an empty list, not null, when no properties are registered for the type.
            var copy = new Brivelin.CyCore.Collections.BasePropertiesCollList();
            foreach (Brivelin.CyCore.BaseProperties properties in Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(objectType, 0))
            {
                copy.Add((Brivelin.CyCore.BaseProperties)properties.Clone());
            }

            return copy;
        }

        /// <summary>
        /// Adds the story's floor height preset: 0.9 with a preset of 0.15 gives 1.05. A null story
        /// or story properties leave the height unchanged.
        /// </summary>
        private static double AddFloorHeight(Brivelin.CyAEC.Model.BStory story, double height)
        {
            if (story == null || story.Props == null)
            {
                return height;
            }

            return height + story.Props.FloorHeightPreset;
        }

        /// <summary>
        /// Resets a construction to one field of 1.0 by 1.0 with a single casement, then sets its
        /// size. Near-zero rises on both sides give a rectangular casement, otherwise a circular
        /// arch with those rises.
        /// </summary>
        private static void SetupConstruction(Brivelin.CyAEC.Elements.OpeningConstruction.Construction construction, double width, double height, double riseTop, double riseBottom)
        {
            if (construction == null)
            {
                return;
            }

            construction.Clear(false);
            construction.Raster.FieldsX.Clear();
            construction.Raster.FieldsX.Add(1.0);
            construction.Raster.FieldsY.Clear();
            construction.Raster.FieldsY.Add(1.0);

            Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement;
            if (Brivelin.CyMath.Util.NearZero(riseTop) && Brivelin.CyMath.Util.NearZero(riseBottom))
            {
                casement = new Brivelin.CyAEC.Elements.OpeningConstruction.CasementRectangle(construction);
            }
            else
            {
                casement = new Brivelin.CyAEC.Elements.OpeningConstruction.CasementArch(construction, Brivelin.CyMath.Geo2D.ArchType.eCIRCULAR) { ArchRiseTop = riseTop, ArchRiseBottom = riseBottom };
            }

            // Casement offset and overlap get fixed values; CreateOpening may set them again for
            // type 3.
            casement.DepthOffset = -0.02;
            casement.Overlap = 0.01;
            construction.Casements.Add(casement);
            construction.Width = width;
            construction.Height = height;
            // Element names are validated after casement and size are set.
            construction.ValidateElementNames();
        }

        /// <summary>
        /// Maps a stair's texture ids to material indices. Three ids: 0, 1 and 5 get id 0, 4 gets
        /// id 1, 2 gets id 2. Four ids: 0 gets id 0, 1 and 2 get id 2, 3 gets id 3, 6 gets id 1.
        /// Other counts add nothing.
        /// </summary>
        private static void AssignStairTextures(Brivelin.CyAEC.Elements.BaseStair stair, List<int> textureIds)
        {
            if (stair == null)
            {
                return;
            }

            var tags = stair.Tag as PropertyTagList;
            if (tags == null)
            {
                tags = new PropertyTagList(5);
                stair.Tag = tags;
            }

            if (textureIds.Count == 3)
            {
                tags.Add(CreateTextureMapping(0, textureIds[0]));
                tags.Add(CreateTextureMapping(1, textureIds[0]));
                tags.Add(CreateTextureMapping(2, textureIds[2]));
                tags.Add(CreateTextureMapping(4, textureIds[1]));
                tags.Add(CreateTextureMapping(5, textureIds[0]));
                return;
            }

            if (textureIds.Count == 4)
            {
                tags.Add(CreateTextureMapping(0, textureIds[0]));
                tags.Add(CreateTextureMapping(1, textureIds[2]));
                tags.Add(CreateTextureMapping(2, textureIds[2]));
                tags.Add(CreateTextureMapping(3, textureIds[3]));
                tags.Add(CreateTextureMapping(6, textureIds[1]));
            }
        }

        /// <summary>
        /// One mapping on the first properties entry with the given material and texture.
        /// </summary>
        private static TextureMapping CreateTextureMapping(int matIndex, int texIndex)
        {
            var texture = new TextureMapping();
            texture.PropsIndex = 0;
            texture.MatIndex = matIndex;
            texture.TexIndex = texIndex;
            return texture;
        }

        /// <summary>
        /// Reads the stair parameter block that follows the texture list: widths and levels as
        /// doubles scaled by 100, view flags, the outline and the two handrail flags.
        /// </summary>
        private static void ReadStairParameters(Brivelin.CyAEC.Elements.Stair.BaseStairProperties stairProps, int stairType, BinaryReader reader)
        {
            reader.ReadDouble();
            reader.ReadDouble();
            var stairWidth = reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            var alternateWidth = reader.ReadDouble();
            var levelStart = reader.ReadDouble();
            var levelEnd = reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadSingle();
            reader.ReadSingle();
            reader.ReadSingle();
            reader.ReadSingle();
            reader.ReadInt32();
            reader.ReadSingle();
            reader.ReadSingle();
            reader.ReadInt32();

            // Types 0 and 1 use the first width, all others the alternate width: 95.0 becomes
            // 0.95.
            if (stairType == 0 || stairType == 1) // Straight
            {
                stairProps.StairWidth = Brivelin.CyMath.Util.Round(0.01 * stairWidth);
            }
            else
            {
                stairProps.StairWidth = Brivelin.CyMath.Util.Round(0.01 * alternateWidth);
            }

            // Start and end levels come from the record and are marked not changeable.
            stairProps.LevelChangeable = false;
            stairProps.LevelStart = Brivelin.CyMath.Util.Round(0.01 * levelStart);
            stairProps.LevelEnd = Brivelin.CyMath.Util.Round(0.01 * levelEnd);

            SkipBytes(reader, 32);

            SkipDoubles(reader, 5);
            var viewFlags = reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();

            // The first matching bit wins: 8 gives both, then 16 top, then 32 bottom. Flags 24
            // give eBOTH.
            if ((viewFlags & 8) == 8)
            {
                stairProps.ReplacementViewType = Brivelin.CyAEC.Elements.Stair.eReplacementViewType.eBOTH;
            }
            else if ((viewFlags & 16) == 16)
            {
                stairProps.ReplacementViewType = Brivelin.CyAEC.Elements.Stair.eReplacementViewType.eTOP;
            }
            else if ((viewFlags & 32) == 32)
            {
                stairProps.ReplacementViewType = Brivelin.CyAEC.Elements.Stair.eReplacementViewType.eBOTTOM;
            }
            else
            {
                stairProps.ReplacementViewType = Brivelin.CyAEC.Elements.Stair.eReplacementViewType.eNONE;
            }

            reader.BaseStream.Position += 4;

            // The outline block differs by type; see ReadStairOutline.
            ReadStairOutline(reader, stairType, stairProps);

            // Each handrail flag is followed by 276 bytes that are stepped over; a positive value
            // creates the handrail.
            stairProps.HandrailLeft.CreateHandrail = reader.ReadInt32() > 0;
            reader.BaseStream.Position += 276;

            stairProps.HandrailRight.CreateHandrail = reader.ReadInt32() > 0;
            reader.BaseStream.Position += 276;
        }

        /// <summary>
        /// For types 14 and 15 reads up to 30 outline points stored as 30 x values followed by 30 y
        /// values, offset from the first input point; unused slots are stepped over. Other types
        /// step over 50 doubles.
        /// </summary>
        private static void ReadStairOutline(BinaryReader reader, int stairType, Brivelin.CyAEC.Elements.Stair.BaseStairProperties stairProps)
        {
            if (stairType == 14 || stairType == 15)
            {
                var originX = stairProps.InputPolygon.Points[0].x;
                var originY = stairProps.InputPolygon.Points[0].y;
                // Counts above 30 are cut to 30; a zero or negative count leaves the polygon empty
                // while all 60 slots are still stepped over.
                var pointCount = Math.Min(reader.ReadInt32(), 30);
                stairProps.InputPolygon.Points.Clear();

                for (var i = 0; i < pointCount; i++)
                {
                    stairProps.InputPolygon.Points.Add(new Vector3());
                }

                for (var i = 0; i < 30; i++)
                {
                    if (i < pointCount)
                    {
                        // Coordinates are scaled by 0.01 and added to the start point: start x 10
                        // and stored 150 give 11.5.
                        stairProps.InputPolygon.Points[i].x = originX + Brivelin.CyMath.Util.Round(0.01f * reader.ReadSingle());
                    }
                    else
                    {
                        SkipInt32s(reader, 1);
                    }
                }

                for (var i = 0; i < 30; i++)
                {
                    if (i < pointCount)
                    {
                        stairProps.InputPolygon.Points[i].y = originY + Brivelin.CyMath.Util.Round(0.01f * reader.ReadSingle());
                    }
                    else
                    {
                        SkipInt32s(reader, 1);
                    }
                }

                SkipBytes(reader, 24);

                // Side 0 gives left, 1 centre, 2 right; other values keep the InputMode set by
                // SetupStairGeometry.
                var side = reader.ReadInt32();
                if (side == 0)
                {
                    stairProps.InputMode = Brivelin.CyAEC.Elements.eStairSide.eLEFT;
                }
                else if (side == 1)
                {
                    stairProps.InputMode = Brivelin.CyAEC.Elements.eStairSide.eCENTER;
                }
                else if (side == 2)
                {
                    stairProps.InputMode = Brivelin.CyAEC.Elements.eStairSide.eRIGHT;
                }

                SkipBytes(reader, 128);
                return;
            }

            SkipDoubles(reader, 50);
        }

        /// <summary>
        /// Reads the roof definition block: 12 characters, the header with thicknesses, a fixed
        /// area, the section count and the sections with their creases. DetermineSectionTypes runs
        /// after all sections are read.
        /// </summary>
        private static RoofDefinition ReadRoofDefinition(BinaryReader reader)
        {
            var definition = new RoofDefinition();
            reader.ReadChars(12);
            ReadRoofHeader(reader, definition);
            reader.ReadInt32();
            reader.BaseStream.Position += 400;
            reader.BaseStream.Position += 4;
            var sectionCount = reader.ReadInt32();      // Number of sections stored
            reader.BaseStream.Position += 84;
            for (var i = 0; i < sectionCount; i++)
            {
                ReadRoofSection(reader, definition, i);
            }

            definition.DetermineSectionTypes();
            return definition;
        }

        /// <summary>
        /// Of the header doubles only the 7th and 8th are kept, as construction and cladding
        /// thickness, scaled by 0.01: 20.0 becomes 0.2.
        /// </summary>
        private static void ReadRoofHeader(BinaryReader reader, RoofDefinition definition)
        {
            reader.ReadInt32(); //recordSize
            reader.BaseStream.Position += 4;
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            var constructionThickness = reader.ReadDouble();
            var claddingThickness = reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();

            SkipDoubles(reader, 7);

            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            reader.ReadDouble();
            SkipBytes(reader, 464);

            definition.CladdingThickness = Brivelin.CyMath.Util.Round(0.01 * claddingThickness);
            definition.ConstructionThickness = Brivelin.CyMath.Util.Round(0.01 * constructionThickness);
        }

        /// <summary>
        /// Adds a section to the definition before reading it; its overhang, scaled by 0.01, is set
        /// before the creases are read because ReadRoofCrease uses it.
        /// </summary>
        private static void ReadRoofSection(BinaryReader reader, RoofDefinition definition, int sectionIndex)
        {
            var section = new RoofSection2();
            section.Parent = definition;
            definition.Sections.Add(section);

            reader.ReadInt32(); // size of section
            reader.BaseStream.Position += 4;

            var overhang = reader.ReadDouble(); //Overhang

            long creaseCount = reader.ReadInt32(); // number of crease structures following
            SkipBytes(reader, 4);
            SkipDoubles(reader, 4);

            section.Overhang = Brivelin.CyMath.Util.Round(0.01 * overhang);
            for (var i = 0; i < creaseCount; i++)
            {
                ReadRoofCrease(reader, section, i);
            }
        }

        /// <summary>
        /// Reads one crease, taking angle in degrees, height and overhang among values that are
        /// stepped over, and derives the crease height from the construction thickness.
        /// </summary>
        private static void ReadRoofCrease(BinaryReader reader, RoofSection2 section, int creaseIndex)
        {
            SkipFloats(reader, 6);
            SkipFloats(reader, 8);

            var angle = reader.ReadDouble(); //angle
            var height = reader.ReadDouble();
            var overhangValue = reader.ReadDouble();
            SkipDoubles(reader, 4);
            SkipDoubles(reader, 5);

            var overhang = section.Overhang + Brivelin.CyMath.Util.Round(0.01 * overhangValue);
            var pitch = Brivelin.CyMath.Util.DegreesToRadians(angle);

            var structure = section.Parent.ConstructionThickness;

            // Height is lowered by the thickness component and raised by the overhang run: 300.0
            // with thickness 0.2, pitch 45 degrees and total overhang 0.5 gives 3.0 - 0.141 + 0.5
            // = 3.359.
            var creaseHeight = Brivelin.CyMath.Util.Round(0.01 * height) - structure * Brivelin.CyMath.Util.Cos(pitch) + overhang * Brivelin.CyMath.Util.Tan(pitch);
            // At a vertical pitch the tangent cannot be used: the first crease gets height 0,
            // later ones the stored height.
            if (Brivelin.CyMath.Util.NearEqual(pitch, Math.PI / 2))
            {
                if (creaseIndex == 0)
                {
                    creaseHeight = 0.0;
                }
                else
                {
                    creaseHeight = Brivelin.CyMath.Util.Round(0.01 * height);
                }
            }

            var crease = new RoofCrease2();
            crease.Height = creaseHeight;
            crease.Pitch = pitch;
            // Only the first crease carries the section overhang; the crease's own overhang value
            // is used only in the height.
            crease.Overhang = creaseIndex == 0 ? section.Overhang : 0.0;

            section.Creases.Add(crease);
        }

        /// <summary>
        /// Moves the definition onto the roof: thicknesses into the roof properties, then one
        /// BaseRoofSection with its creases per outline edge. Edge count and section count must
        /// match, otherwise the roof keeps its default structure. Exceptions are logged, not passed
        /// on.
        /// </summary>
        private static void CreateShapeStructureWithRoofInfo(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof, Brivelin.CyMath.Geo3D.Poly3 outline, RoofDefinition definition)
        {
            try
            {
                var roofProps = roof.RoofProps as FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties;
                if (roofProps == null)
                {
                    return;
                }

                roofProps.CladdingProps.CladdingThickness = definition.CladdingThickness;
                roofProps.DefaultCrease.ConstructionThickness = definition.ConstructionThickness;

                var defaultSection = roofProps.DefaultSection;
                var defaultCrease = roofProps.DefaultCrease as FenviVan.MelvaTix.IxreTia.Crease;
                if (defaultCrease != null)
                {
                    defaultCrease.ConstructionThickness = definition.ConstructionThickness;
                }

                // Default section creases are computed with the new thickness; each new section
                // starts from this section.
                defaultSection.CalcCreases();

                if (outline.EdgeCount != definition.Sections.Count)
                {
                    return;
                }

                for (var i = 0; i < outline.EdgeCount; i++)
                {
                    var sectionRecord = definition.Sections[i];

                    var edge = outline.GetEdge(i);
                    // Edges of length 1E-04 or less get no section, while section index and edge
                    // index stay paired.
                    if (edge.Length <= 1E-04)
                    {
                        continue;
                    }

                    var newSection = new FenviVan.MelvaTix.IxreTia.Section(defaultSection);
                    newSection.ReferenceEdge = (Brivelin.CyMath.Geo3D.Line3)edge.Clone();

                    // First crease height before the record is applied; ApplySectionCreases uses
                    // it to shift the purlin support height.
                    var currentHeight = newSection.RoofCreases[0].Height;

                    newSection.Type = sectionRecord.Type;
                    ApplySectionCreases(newSection, sectionRecord, currentHeight);

                    var sectionProps = new FenviVan.MelvaTix.Elements.Roof.RoofSectionProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection), newSection, 0);

                    var baseRoofSection = new FenviVan.MelvaTix.Elements.Roof.BaseRoofSection(roof.Document, sectionProps);

                    roof.AddChildElement(baseRoofSection, false);

                    // Each section crease goes into a new Crease bound to the section properties'
                    // data, takes its values and is added to the section element.
                    for (var j = 0; j < newSection.RoofCreases.Count; j++)
                    {
                        var crease = new FenviVan.MelvaTix.IxreTia.Crease(sectionProps.Data);

                        crease.CopyValuesFrom(newSection.RoofCreases[j]);
                        crease.OnReconstructReferences();

                        baseRoofSection.AddNewCrease(crease);
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, "CreateShapeStructureWithRoofInfo", exception, LoggingType.Error);
            }
        }

        /// <summary>
        /// Copies height, pitch and overhang for as many creases as both lists have, then moves the
        /// inferior purlin support by the change of the first crease height: 2.5 to 2.8 adds 0.3.
        /// Creases are then initialised, parented and recalculated in that order.
        /// </summary>
        private static void ApplySectionCreases(Brivelin.CyAEC.Elements.Roof.RoofSection section, RoofSection2 sectionRecord, double previousHeight)
        {
            var count = Brivelin.CyMath.Util.Min(section.RoofCreases.Count, sectionRecord.Creases.Count);

            for (var i = 0; i < count; i++)
            {
                var roofCrease = section.RoofCreases[i];
                var record = sectionRecord.Creases[i];

                roofCrease.Height = record.Height;
                roofCrease.Pitch = record.Pitch;
                roofCrease.Overhang = record.Overhang;
            }

            var heightDelta = section.RoofCreases[0].Height - previousHeight;
            section.InferiorPurlin.SuppHeight += heightDelta;
            section.InitCreasesOfSection();
            section.SetParents();
            section.CalcCreases();
        }

        /// <summary>
        /// Maps roof texture ids to material indices. Id 0 goes to 1, 9 and 11; with three or more
        /// ids id 2 goes to 5; with four or more id 3 goes to 0, 4, 7 and 8.
        /// </summary>
        private static void AssignRoofTextures(Brivelin.CyAEC.Elements.BaseRoof roof, List<int> textureIds)
        {
            if (roof == null || textureIds == null || textureIds.Count == 0)
            {
                return;
            }

            var tags = roof.Tag as PropertyTagList;
            if (tags == null)
            {
                tags = new PropertyTagList(8);
                roof.Tag = tags;
            }

            TextureMapping texture;

            if (textureIds.Count > 3)
            {
                var optionalTexture = new TextureMapping();
                optionalTexture.PropsIndex = 0;
                optionalTexture.MatIndex = 0;
                optionalTexture.TexIndex = textureIds[3];

                tags.Add(optionalTexture);
            }

            texture = new TextureMapping();
            texture.PropsIndex = 0;
            texture.MatIndex = 1;
            texture.TexIndex = textureIds[0];
            tags.Add(texture);

            if (textureIds.Count > 3)
            {
                var optionalTexture = new TextureMapping();
                optionalTexture.PropsIndex = 0;
                optionalTexture.MatIndex = 4;
                optionalTexture.TexIndex = textureIds[3];

                tags.Add(optionalTexture);
            }

            if (textureIds.Count > 2)
            {
                var optionalTexture = new TextureMapping();
                optionalTexture.PropsIndex = 0;
                optionalTexture.MatIndex = 5;
                optionalTexture.TexIndex = textureIds[2];

                tags.Add(optionalTexture);
            }

            if (textureIds.Count > 3)
            {
                var optionalTexture = new TextureMapping();
                optionalTexture.PropsIndex = 0;
                optionalTexture.MatIndex = 7;
                optionalTexture.TexIndex = textureIds[3];

                tags.Add(optionalTexture);
            }

            if (textureIds.Count > 3)
            {
                var optionalTexture = new TextureMapping();
                optionalTexture.PropsIndex = 0;
                optionalTexture.MatIndex = 8;
                optionalTexture.TexIndex = textureIds[3];

                tags.Add(optionalTexture);
            }

            texture = new TextureMapping();
            texture.PropsIndex = 0;
            texture.MatIndex = 9;
            texture.TexIndex = textureIds[0];
            tags.Add(texture);

            texture = new TextureMapping();
            texture.PropsIndex = 0;
            texture.MatIndex = 11;
            texture.TexIndex = textureIds[0];
            tags.Add(texture);
        }

        /// <summary>
        /// Dormers use id 0 for materials 1, 9 and 11; further ids are not used.
        /// </summary>
        private static void AssignDormerTextures(Brivelin.CyAEC.Elements.BaseDormer dormer, List<int> textureIds)
        {
            if (dormer == null || textureIds == null || textureIds.Count == 0)
            {
                return;
            }

            var tags = dormer.Tag as PropertyTagList;
            if (tags == null)
            {
                tags = new PropertyTagList(3);
                dormer.Tag = tags;
            }

            {
                var texture = new TextureMapping();
                texture.PropsIndex = 0;
                texture.MatIndex = 1;
                texture.TexIndex = textureIds[0];
                tags.Add(texture);
            }

            {
                var texture = new TextureMapping();
                texture.PropsIndex = 0;
                texture.MatIndex = 9;
                texture.TexIndex = textureIds[0];
                tags.Add(texture);
            }

            {
                var texture = new TextureMapping();
                texture.PropsIndex = 0;
                texture.MatIndex = 11;
                texture.TexIndex = textureIds[0];
                tags.Add(texture);
            }
        }

        /// <summary>
        /// Ceiling record sizes accepted in ImportCeilings; any other size starts a search for a
        /// valid record.
        /// </summary>
        private readonly int[] CeilingRecordSizes = new int[] { 213, 217 };
        /// <summary>
        /// Chimney record sizes accepted in ImportChimneys; ImportSupports checks its records
        /// against the chunk code instead.
        /// </summary>
        private readonly int[] ChimneyRecordSizes = new int[] { 96, 124, 152, 160 };
        /// <summary>
        /// Stair record sizes accepted in ImportStairs; both are 161 or more, so the optional stair
        /// fields are always read.
        /// </summary>
        private readonly int[] StairRecordSizes = new int[] { 161, 173 };
    }
}
