using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
    /// <summary>
    /// The grid of a solar area: fields of the module size laid from the grid's offset along the
    /// area's local axes over its contour, with a node at each field corner. The kinds of plants
    /// (GridFlex and its systems) say which fields take a module and what is mounted.
    /// </summary>
    [Serializable]
    public class Grid : ICloneable, ISerializable, IDeserializationCallback, ISolarAreaMountingInfo
    {
        protected SolarAreaProperties parent;
        protected Poly2 contour;
        protected GridField[,] fields;
        protected GridNode[,] nodes;
        protected double gridOffsetX, gridOffsetY;
        protected double offsetX, offsetY;
        protected double sizeX, sizeY;
        protected double fieldSizeX, fieldSizeY;
        protected Plane plane;
        protected Vector3 pos = new Vector3(0.0, 0.0, 0.0);
        protected Vector3 dirX = new Vector3(1.0, 0.0, 0.0);
        protected Vector3 dirY = new Vector3(0.0, 1.0, 0.0);
        private SystemSet systems = new SystemSet();
        private SystemSetList systemSets = new SystemSetList();

        /// <summary>The grid of an area before a kind of plant is chosen: no field size, so no fields.</summary>
        public Grid(SolarAreaProperties props)
        {
            parent = props;
        }

        protected Grid(Grid source)
        {
            source.CopyGridTo(this, false);
        }

        protected Grid(SerializationInfo info, StreamingContext context)
        {
            pos = (Vector3)info.GetValue("pos", typeof(Vector3));
            dirX = (Vector3)info.GetValue("dirX", typeof(Vector3));
            dirY = (Vector3)info.GetValue("dirY", typeof(Vector3));
            gridOffsetX = info.GetDouble("gridOffsetX");
            gridOffsetY = info.GetDouble("gridOffsetY");
            fieldSizeX = info.GetDouble("fieldSizeX");
            fieldSizeY = info.GetDouble("fieldSizeY");
            fields = (GridField[,])info.GetValue("fields", typeof(GridField[,]));
            nodes = (GridNode[,])info.GetValue("nodes", typeof(GridNode[,]));
        }

        public virtual object Clone()
        {
            return new Grid(this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("pos", pos);
            info.AddValue("dirX", dirX);
            info.AddValue("dirY", dirY);
            info.AddValue("gridOffsetX", gridOffsetX);
            info.AddValue("gridOffsetY", gridOffsetY);
            info.AddValue("fieldSizeX", fieldSizeX);
            info.AddValue("fieldSizeY", fieldSizeY);
            info.AddValue("fields", fields);
            info.AddValue("nodes", nodes);
        }

        /// <summary>The base grid keeps nothing to restore after deserialization (its owner sets itself again).</summary>
        public virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>The area properties the grid belongs to (a copied grid is given its new owner's).</summary>
        internal SolarAreaProperties Owner
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>The grid's origin and axes in the world, on the area's plane.</summary>
        public Vector3 Pos
        {
            get { return pos; }
        }

        public Vector3 DirX
        {
            get { return dirX; }
        }

        public Vector3 DirY
        {
            get { return dirY; }
        }

        /// <summary>Places the grid on the plane: origin and axes (normalised); the grid is built again.</summary>
        public void Initialize(Plane plane, Vector3 position, Vector3 xDirection, Vector3 yDirection)
        {
            this.plane = plane;
            pos = new Vector3(position);
            dirX = xDirection.Normalized();
            dirY = yDirection.Normalized();
            Rebuild();
        }

        /// <summary>Takes the grid's local coordinates (x along DirX, y along DirY from Pos) to the world.</summary>
        public Matrix4 MatLocal2World
        {
            get
            {
                Vector3 dirZ = Vector3.CrossProduct(dirX, dirY);
                return new Matrix4(new Matrix34(dirX.x, dirX.y, dirX.z, dirY.x, dirY.y, dirY.z,
                    dirZ.x, dirZ.y, dirZ.z, pos.x, pos.y, pos.z));
            }
        }

        public Matrix4 LocalToWorldTransformation
        {
            get { return MatLocal2World; }
        }

        /// <summary>The area's contour (outline and holes) in the grid's local coordinates, or null.</summary>
        public Poly2Ex LocalContour
        {
            get
            {
                if (parent == null || parent.Contour == null || parent.Contour.ContourCount == 0)
                    return null;
                Poly3Ex local = new Poly3Ex(parent.Contour);
                local.Transform(MatLocal2World.Inverse());
                return new Poly2Ex(local);
            }
        }

        /// <summary>Whether the grid can be built: it has an area with a contour and a field size.</summary>
        public bool IsComputable
        {
            get { return fieldSizeX > 1e-6 && fieldSizeY > 1e-6 && LocalContour != null; }
        }

        /// <summary>The systems placed on the grid, and their sets.</summary>
        public SystemSet Systems
        {
            get { return systems; }
        }

        public SystemSetList SystemSets
        {
            get { return systemSets; }
        }

        /// <summary>Whether east and west are swapped in the fields' labels.</summary>
        public bool SwapEastWest { get; set; }

        /// <summary>The counts of fields along the grid's axes (0 until it is built).</summary>
        public int FieldCountX
        {
            get { return fields == null ? 0 : fields.GetLength(0); }
        }

        public int FieldCountY
        {
            get { return fields == null ? 0 : fields.GetLength(1); }
        }

        /// <summary>The grid's counts for the parts list.</summary>
        public ISolarAreaMountingInfo IMountingInfo
        {
            get { return this; }
        }

        /// <summary>The count of end stands (the kinds of plants that have them count theirs).</summary>
        public virtual int StandsEndCnt
        {
            get { return 0; }
        }

        /// <summary>The distances after each row (null: the rows lie at the field size).</summary>
        public double[] GetVariableRowDistsInWC()
        {
            return GetRowDistances();
        }

        /// <summary>Where a field's label goes: in the upper or the lower half of the field.</summary>
        public Vector2 GetGridFieldTextPos(int index0, int index1, bool top)
        {
            Vector2 center = GetGridFieldPoint(index0, index1);
            return new Vector2(center.x, center.y + (top ? 0.25 : -0.25) * sizeY);
        }

        /// <summary>The bounds of a field.</summary>
        public BBox2 GetGridFieldBounds(GridIndex index)
        {
            BBox2 bounds = new BBox2();
            foreach (Vector2 point in GetGridFieldPoly(index).Points)
                bounds.Add(point);
            return bounds;
        }

        /// <summary>Whether the grid's rows run along the area's y axis (the area says).</summary>
        public bool DefaultDirY
        {
            get { return parent != null && parent.DefaultDirY; }
        }

        /// <summary>The width of a tray: that of the tray object (0 until it is loaded).</summary>
        internal static double tray_width
        {
            get { return SolarPlants.trayView == null ? 0.0 : SolarPlants.trayView.WorldBounds.BoxWidth; }
        }

        /// <summary>The field under a world point (an invalid index where there is none).</summary>
        public GridIndex GetGridFieldIndex(Vector3 worldPoint)
        {
            GridIndex result = new GridIndex();
            result.Invalidate();
            if (fields == null)
                return result;
            Vector3 local = new Vector3(worldPoint);
            local.Transform(MatLocal2World.Inverse());
            Vector2 point = new Vector2(local.x, local.y);
            for (int i = 0; i < FieldCountX; i++)
                for (int j = 0; j < FieldCountY; j++)
                    if (GetGridFieldPoly(i, j).IsPointInside(point))
                        return new GridIndex(i, j);
            return result;
        }

        /// <summary>The outline of a field in the area's local plane.</summary>
        public Poly2 GetGridFieldPoly(GridIndex index)
        {
            return GetGridFieldPoly(index.Index0, index.Index1);
        }

        /// <summary>The fields (null until the grid is built).</summary>
        public GridField[,] Fields
        {
            get { return fields; }
        }

        /// <summary>The nodes at the field corners (null until the grid is built).</summary>
        public GridNode[,] Nodes
        {
            get { return nodes; }
        }

        /// <summary>The name of the kind of plant (the kinds of plants give theirs).</summary>
        public virtual string PlantTypeName
        {
            get { return string.Empty; }
        }

        /// <summary>The 3D object file of the module (the kinds of plants give theirs).</summary>
        public virtual string ModuleFile
        {
            get { return string.Empty; }
        }

        /// <summary>The 3D object file of the stand (the kinds of plants give theirs).</summary>
        public virtual string StandFile
        {
            get { return string.Empty; }
        }

        /// <summary>The count of fields that take a module.</summary>
        public virtual int ModuleCntCommon
        {
            get { return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule, GridNodeResultFlags.None); }
        }

        /// <summary>The count of fields that take a module and are assigned to a system.</summary>
        public virtual int ModuleCntAssigned
        {
            get { return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule | GridFieldResultFlags.Assigned, GridNodeResultFlags.None); }
        }

        /// <summary>The count of nodes that take a tray.</summary>
        public virtual int TraysCnt
        {
            get { return GetNumberOfResultingItems(GridFieldResultFlags.None, GridNodeResultFlags.PlaceTray); }
        }

        /// <summary>The count of nodes that take an end tray.</summary>
        public virtual int TraysEndCnt
        {
            get
            {
                return GetNumberOfResultingItems(GridFieldResultFlags.None, GridNodeResultFlags.PlaceEndTrayAtStart)
                    + GetNumberOfResultingItems(GridFieldResultFlags.None, GridNodeResultFlags.PlaceEndTrayAtEnd);
            }
        }

        /// <summary>The count of stands (the fields that take a module).</summary>
        public virtual int StandsCnt
        {
            get { return GetNumberOfResultingItems(GridFieldResultFlags.PlaceModule, GridNodeResultFlags.None); }
        }

        /// <summary>The axes of the mounting profiles (none by default).</summary>
        internal virtual Line3List ProfileAxes
        {
            get { return new Line3List(); }
        }

        /// <summary>The 3D object file of a mounting profile (the kinds of plants give theirs).</summary>
        public virtual string GetProfileFile(eProfileMountingType type)
        {
            return string.Empty;
        }

        /// <summary>The lengths of the mounting profiles (none by default).</summary>
        public virtual DoubleList GetProfileAxisLengths(eProfileMountingType type)
        {
            return new DoubleList();
        }

        /// <summary>The extra distances after each row (none by default).</summary>
        internal virtual double[] GetRowDistances()
        {
            return null;
        }

        /// <summary>The base grid's fields are copied by <see cref="CopyGridTo"/>, which the kinds of grids call from their overrides.</summary>
        public virtual void CopyValuesTo(Grid destination)
        {
        }

        /// <summary>The base grid's fields are copied by <see cref="CopyGridTo"/>, which the kinds of grids call from their overrides.</summary>
        public virtual void CopyValuesFrom(Grid source)
        {
        }

        internal virtual void CopyValuesTo(Grid destination, bool noChildCopy)
        {
            CopyValuesTo(destination);
        }

        /// <summary>Writes this grid's layout into the destination (arrays by reference); dataOnly leaves its owner.</summary>
        internal virtual void CopyGridTo(Grid destination, bool dataOnly)
        {
            if (!dataOnly)
                destination.parent = parent;
            destination.contour = contour;
            destination.fields = fields;
            destination.nodes = nodes;
            destination.gridOffsetX = gridOffsetX;
            destination.gridOffsetY = gridOffsetY;
            destination.offsetX = offsetX;
            destination.offsetY = offsetY;
            destination.sizeX = sizeX;
            destination.sizeY = sizeY;
            destination.fieldSizeX = fieldSizeX;
            destination.fieldSizeY = fieldSizeY;
        }

        /// <summary>Takes its owner (the area) and builds the grid again.</summary>
        internal virtual void RebuildForArea(object owner)
        {
            Rebuild();
        }

        /// <summary>Builds the fields and nodes again over the contour.</summary>
        public virtual void Rebuild()
        {
            Poly2Ex local = LocalContour;
            if (local == null)
                return;
            contour = local.Contours[0];
            RebuildGrid();
        }

        /// <summary>Lays fields of the field size from the offset over the contour's bounds.</summary>
        protected virtual void RebuildGrid()
        {
            offsetX = gridOffsetX;
            offsetY = gridOffsetY;
            sizeX = fieldSizeX;
            sizeY = fieldSizeY;
            if (sizeX < 1e-6 || sizeY < 1e-6)
            {
                fields = null;
                nodes = null;
                return;
            }
            BBox2 bbox = contour.GetBBox();
            int cntX = (int)Math.Floor((bbox.Width - offsetX) / sizeX);
            int cntY = (int)Math.Floor((bbox.Height - offsetY) / sizeY);
            if (cntX <= 0 || cntY <= 0)
            {
                fields = null;
                nodes = null;
                return;
            }
            fields = new GridField[cntX, cntY];
            nodes = new GridNode[cntX + 1, cntY + 1];
            ResetFields();
        }

        /// <summary>Places modules on the fields that lie inside the contour.</summary>
        public virtual void Compute()
        {
            if (fields == null)
                return;
            ResetFields();
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                for (int j = 0; j < fields.GetLength(1); j++)
                {
                    if (fields[i, j].IgnoreField)
                        continue;
                    bool inside = true;
                    foreach (Vector2 point in GetGridFieldPoly(i, j).Points)
                        inside &= contour.IsPointInside(point);
                    fields[i, j].PlaceModule = inside;
                }
            }
        }

        /// <summary>Clears the results and indices of every field.</summary>
        protected void ResetFields()
        {
            if (fields == null)
                return;
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                for (int j = 0; j < fields.GetLength(1); j++)
                {
                    fields[i, j].ClearResult();
                    fields[i, j].ClearIndices();
                }
            }
        }

        /// <summary>The length an array of that many entries is given (room for one more).</summary>
        protected static int GetMaxLen(int count)
        {
            return count + 1;
        }

        /// <summary>
        /// The count of fields with all the field flags (a field is Assigned when a system holds it),
        /// plus, when node flags are given, the count of nodes with all of those.
        /// </summary>
        public int GetNumberOfResultingItems(GridFieldResultFlags fieldFlags, GridNodeResultFlags nodeFlags)
        {
            int count = 0;
            if (fieldFlags != GridFieldResultFlags.None && fields != null)
            {
                foreach (GridField field in fields)
                {
                    if ((fieldFlags & GridFieldResultFlags.PlaceModule) != 0 && !field.PlaceModule)
                        continue;
                    if ((fieldFlags & GridFieldResultFlags.Assigned) != 0 && field.SystemIndex.SystemDefinitionIndex < 0)
                        continue;
                    count++;
                }
            }
            if (nodeFlags != GridNodeResultFlags.None && nodes != null)
            {
                foreach (GridNode node in nodes)
                {
                    if ((nodeFlags & GridNodeResultFlags.PlaceTray) != 0 && !node.PlaceTray)
                        continue;
                    if ((nodeFlags & GridNodeResultFlags.PlaceEndTrayAtStart) != 0 && !node.PlaceEndTrayAtStart)
                        continue;
                    if ((nodeFlags & GridNodeResultFlags.PlaceEndTrayAtEnd) != 0 && !node.PlaceEndTrayAtEnd)
                        continue;
                    if ((nodeFlags & GridNodeResultFlags.MoveTrayLeft) != 0 && !node.MoveTrayLeft)
                        continue;
                    if ((nodeFlags & GridNodeResultFlags.MoveTrayRight) != 0 && !node.MoveTrayRight)
                        continue;
                    count++;
                }
            }
            return count;
        }

        /// <summary>The corner of a field in the area's local plane.</summary>
        public virtual Vector2 GetGridNodePoint(int index0, int index1)
        {
            return new Vector2(offsetX + index0 * sizeX, offsetY + index1 * sizeY);
        }

        /// <summary>The centre of a field in the area's local plane.</summary>
        public virtual Vector2 GetGridFieldPoint(int index0, int index1)
        {
            return new Vector2(offsetX + (index0 + 0.5) * sizeX, offsetY + (index1 + 0.5) * sizeY);
        }

        /// <summary>The outline of a field in the area's local plane.</summary>
        public virtual Poly2 GetGridFieldPoly(int index0, int index1)
        {
            Poly2 poly = new Poly2(4, true);
            Vector2 p0 = GetGridNodePoint(index0, index1);
            poly.AddPoint(p0);
            poly.AddPoint(new Vector2(p0.x + sizeX, p0.y));
            poly.AddPoint(new Vector2(p0.x + sizeX, p0.y + sizeY));
            poly.AddPoint(new Vector2(p0.x, p0.y + sizeY));
            return poly;
        }
    }
}
