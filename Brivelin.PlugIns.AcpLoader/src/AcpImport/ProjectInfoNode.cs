/*
 * Describes the selectable parts of an imported project as a tree of nodes. Each node has a name,
 * a chosen flag that starts true, a parent and, unless it is a leaf, a list of children. Copying a
 * node deep-clones its children through each child's own Clone, so every copy keeps its concrete
 * type, and then points the copies at the new node as their parent. BuildingInfo is the node kind
 * for a building: it adds a description and an angle and totals the stories and walls of its
 * chosen story entries.
 */
using System;
using System.Collections.Generic;

namespace AcpImport
{
    // Base class for all nodes.
    internal abstract class InfoNode : ICloneable, IDisposable
    {
        private InfoNode parent;
        private List<InfoNode> children;
        private bool chooseThis;
        private string name;
        private bool disposed;

        public abstract object Clone();

        // Constructor.
        public InfoNode(InfoNode parent, string name, bool isLeaf)
        {
            this.parent = parent;
            // Leaves get null instead of an empty list, so code walking Children must check for
            // null.
            this.children = isLeaf ? null : new List<InfoNode>();
            this.chooseThis = true;
            this.name = name;
        }

        // Copy constructor.
        public InfoNode(InfoNode source)
        {
            // The copy keeps the source's parent; only the copied children are re-parented to the
            // new node.
            this.parent = source.parent;
            Copy(source);
        }

        /// <summary>
        /// Only marks the node as disposed; the children are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Determine if already disposed.
            if (!this.disposed)
            {
                // To make sure that these classes will be marked as already disposed.
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Public properties

        public InfoNode Parent
        {
            get
            {
                return this.parent;
            }
        }

        public List<InfoNode> Children
        {
            get
            {
                return this.children;
            }
        }

        public bool Chosen
        {
            get
            {
                return this.chooseThis;
            }
            set
            {
                this.chooseThis = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        #endregion

        #region Public methods

        public bool IsChildChosen(int childIndex)
        {
            // Negative or past-the-end indices give false instead of throwing.
            if (childIndex < 0 || childIndex >= this.children.Count)
                return false;

            return this.children[childIndex].Chosen;
        }

        #endregion

        #region Private methods

        // Copy function.
        private void Copy(InfoNode source)
        {
            this.chooseThis = source.chooseThis;
            this.name = source.name;

            if (source.children != null)
            {
                // Copy elements.
                this.children = new List<InfoNode>(source.children.Count);
                foreach (InfoNode node in source.children)
                {
                    //Clone as original class type.
                    InfoNode newNode = (InfoNode)node.Clone();
                    // Without this, the cloned child would still point at the source node, because
                    // its copy constructor took the source child's parent.
                    newNode.parent = this;
                    this.children.Add(newNode);
                }
            }
            else
            {
                this.children = null;
            }
        }

        #endregion
    }

    // The building node.
    internal class BuildingInfo : InfoNode
    {
        public BuildingInfo(ProjectInfo parent, string name)
            : base(parent, name, false)
        {
        }

        public BuildingInfo(BuildingInfo source)
            : base(source)
        {
            this.description = source.description;
            this.angle = source.angle;
        }

        public override object Clone()
        {
            return new BuildingInfo(this);
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public float Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        /// <summary>
        /// Only children that are StoryEntry and chosen are counted: three story entries with one
        /// unchosen give 2.
        /// </summary>
        public int StoryCount
        {
            get
            {
                int storyCount = 0;
                foreach (InfoNode pin in this.Children)
                {
                    StoryEntry sectn = pin as StoryEntry;
                    if (sectn != null && sectn.Chosen)
                    {
                        ++storyCount;
                    }
                }
                return storyCount;
            }
        }

        /// <summary>
        /// Sums WallCount over the same chosen story entries that StoryCount counts; for example,
        /// chosen stories with 4 and 6 walls plus an unchosen one with 5 give 10.
        /// </summary>
        public int WallCount
        {
            get
            {
                int wallCount = 0;
                foreach (InfoNode pin in this.Children)
                {
                    StoryEntry sectn = pin as StoryEntry;
                    if (sectn != null && sectn.Chosen)
                    {
                        wallCount += sectn.WallCount;
                    }
                }
                return wallCount;
            }
        }

        #region Private members

        private string description;
        private float angle;

        #endregion
    }
}
