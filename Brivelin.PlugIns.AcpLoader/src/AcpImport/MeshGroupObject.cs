/*
 * Models the imported mesh objects as a tree. IProjectObject is the abstract node and holds a
 * building index, a transformation matrix and a parent link. ObjectGroupData is the node kind that
 * adds a group name and a list of child objects. IsGroup tells the two apart by testing the
 * runtime type against ObjectGroupData. Cloning goes through copy constructors, and the group's
 * copy constructor calls the base one first, so the shared fields are set before the group fields.
 */
using System;
using Brivelin.CyMath;
using System.Collections.Generic;

namespace AcpImport
{
    // Base class for all mesh objects.
    internal abstract class IProjectObject : ICloneable
    {
        /// <summary>
        /// -1 after default construction and carried over by the copy constructor; callers set it
        /// through BuildingIndex.
        /// </summary>
        private int buildingIndex;
        /// <summary>
        /// Readonly with a getter only, so callers can change the matrix through Transformation but
        /// can never swap in another instance.
        /// </summary>
        private readonly Matrix4 transformation;
        private IProjectObject parent;

        #region Abstract methods

        public abstract object Clone();

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IProjectObject()
        {
            this.buildingIndex = -1;
            this.transformation = new Matrix4();
            this.parent = null;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source mesh object.</param>
        public IProjectObject(IProjectObject source)
        {
            this.buildingIndex = source.buildingIndex;
            this.transformation = new Matrix4(source.transformation);
            // The parent is shared by reference, so a clone points at the same parent as its
            // source, not at a copy of it.
            this.parent = source.parent;
        }

        #endregion

        #region Public methods

        public bool IsGroup
        {
            get
            {
                return (this is ObjectGroupData);
            }
        }

        public int BuildingIndex
        {
            get
            {
                return buildingIndex;
            }
            set
            {
                buildingIndex = value;
            }
        }

        public Matrix4 Transformation
        {
            get
            {
                return transformation;
            }
        }

        public IProjectObject Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        #endregion
    }

    // Holdings all mesh objects belonging to a group.
    internal class ObjectGroupData : IProjectObject
    {
        #region Private members

        private readonly string groupName; // Authoring name of group.
        private readonly List<IProjectObject> objects; // The mesh objects.

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ObjectGroupData(string groupName)
            : base()
        {
            this.groupName = groupName;
            this.objects = new List<IProjectObject>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object.</param>
        public ObjectGroupData(ObjectGroupData source)
            : base(source)
        {
            this.groupName = source.groupName;
            // A new list holding the same child references, so adding to or removing from the
            // clone's list leaves the source's list as it was, while the child objects themselves
            // stay shared.
            this.objects = new List<IProjectObject>(source.objects);
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new ObjectGroupData(this);
        }

        public string GroupName
        {
            get
            {
                return groupName;
            }
        }

        public List<IProjectObject> Objects
        {
            get
            {
                return objects;
            }
        }

        #endregion
    }
}
