// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
  /// <summary>The child nodes of a tree or node, by index or key.</summary>
  public class TreeNodesCollection : IEnumerable<UltraTreeNode>, IEnumerable
  {
    private readonly TreeNodeCollection nodes;

    internal TreeNodesCollection(TreeNodeCollection nodes)
    {
      this.nodes = nodes;
    }

    public int Count
    {
      get { return nodes.Count; }
    }

    public UltraTreeNode this[int index]
    {
      get { return (UltraTreeNode)nodes[index]; }
    }

    public UltraTreeNode this[string key]
    {
      get
      {
        int index = nodes.IndexOfKey(key);
        if (index < 0)
          throw new KeyNotFoundException("Key not found: " + key);
        return (UltraTreeNode)nodes[index];
      }
    }

    public UltraTreeNode Add(string key)
    {
      return Add(new UltraTreeNode(key));
    }

    public UltraTreeNode Add(string key, string text)
    {
      return Add(new UltraTreeNode(key, text));
    }

    public UltraTreeNode Add(UltraTreeNode node)
    {
      nodes.Add(node);
      node.OnAdded();
      return node;
    }

    public UltraTreeNode Insert(int index, UltraTreeNode node)
    {
      nodes.Insert(index, node);
      node.OnAdded();
      return node;
    }

    public UltraTreeNode Insert(int index, string key, string text)
    {
      return Insert(index, new UltraTreeNode(key, text));
    }

    public void Remove(UltraTreeNode node)
    {
      nodes.Remove(node);
    }

    public void RemoveAt(int index)
    {
      nodes.RemoveAt(index);
    }

    public void Clear()
    {
      nodes.Clear();
    }

    public int IndexOf(UltraTreeNode node)
    {
      return nodes.IndexOf(node);
    }

    public int IndexOf(string key)
    {
      return nodes.IndexOfKey(key);
    }

    public bool Contains(UltraTreeNode node)
    {
      return nodes.Contains(node);
    }

    public IEnumerator<UltraTreeNode> GetEnumerator()
    {
      foreach (TreeNode node in nodes)
        yield return (UltraTreeNode)node;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
