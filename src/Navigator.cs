/*
 * Reorders nodes of a Windows Forms TreeView by moving one tracked node up or down among its
 * siblings, under its previous sibling, or out to its parent's level. Set TreeViewNode first,
 * because every move method reads the node and the cached TreeView from the shared fields. Each
 * move clones the node and its subtree, inserts the clone at the new place and removes the
 * original. It then selects the clone and makes it the tracked node, so repeated calls keep acting
 * on the same visible item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELSANIA.TreeNodeNavigator
{
    public sealed class Navigator
    {   
        /// <summary>
        /// The node currently being moved; after every successful move it points at the newly
        /// inserted clone, not at the node first assigned.
        /// </summary>
        private TreeNode          treeViewNode  = null;
        /// <summary>
        /// TreeView that owns the node, captured when the property is set and used for root-level
        /// moves and for setting the selection.
        /// </summary>
        private TreeView          trvParent     = null;

        public TreeNode TreeViewNode
        {
            // The node must already sit in a TreeView, because the setter reads its TreeView to
            // fill trvParent.
            set 
            {
                this.treeViewNode = value;
                
                if (this.treeViewNode.TreeView == null)
                    throw new Exception("The tree node that has been assigned does not belong to a treeview.\nPlease assign the node to a treeview then assign it to the property of the navigator class.");
                this.trvParent = this.treeViewNode.TreeView;
            }
            get
            {
                return treeViewNode;
            }
        }

	    /// <summary>
	    /// Swaps the node with its previous sibling; a node at index 0 is left where it is.
	    /// </summary>
	    public void MoveUp()
        {
            try
            {
                if (this.treeViewNode == null)
                    throw new NullReferenceException("The Property 'TreeViewNode' hasn't been assigned. Please assing the treeview you want to operate on.");

                if (this.treeViewNode.Index != 0)
                {
                    if (this.treeViewNode.Level > 0)
                    {
                        int nIndex = this.treeViewNode.Index;
                        TreeNode parent = this.treeViewNode.Parent;
                        // Both siblings are cloned before removal so their subtrees survive being
                        // taken out of the collection.
                        TreeNode[] tnClones = new TreeNode[] { (TreeNode)this.treeViewNode.PrevNode.Clone(), (TreeNode)this.treeViewNode.Clone() };

                        // Removes the previous sibling first; this shifts the tracked node's Index
                        // down by one. For a node at index 3, this removes index 2 and the node
                        // moves to index 2.
                        parent.Nodes.RemoveAt(this.treeViewNode.Index - 1);
                        // Reads Index again after the shift, so for the same example this removes
                        // index 2, the tracked node itself.
                        parent.Nodes.RemoveAt(this.treeViewNode.Index);

                        // nIndex keeps the old position: the node's clone goes to 2 and the
                        // previous sibling's clone goes to 3, which reverses their order.
                        parent.Nodes.Insert(nIndex - 1, tnClones[1]);
                        parent.Nodes.Insert(nIndex, tnClones[0]);

                        this.trvParent.SelectedNode = tnClones[1];
                        this.treeViewNode = tnClones[1];
                    }
                    else
                    {
                        int nIndex = this.treeViewNode.Index;

                        TreeNode[] tnClones = new TreeNode[] { (TreeNode)this.treeViewNode.PrevNode.Clone(), (TreeNode)this.treeViewNode.Clone() };

                        this.trvParent.Nodes.RemoveAt(this.treeViewNode.Index - 1);
                        this.trvParent.Nodes.RemoveAt(this.treeViewNode.Index);

                        this.trvParent.Nodes.Insert(nIndex - 1, tnClones[1]);
                        this.trvParent.Nodes.Insert(nIndex, tnClones[0]);

                        this.trvParent.SelectedNode = tnClones[1];
                        this.treeViewNode = tnClones[1];
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Makes the node the last child of its previous sibling; a first child or first root node
        /// cannot be indented and is left unchanged.
        /// </summary>
        public void MoveRight()
        {
            try
            {
                if (this.treeViewNode == null)
                    throw new NullReferenceException("The Property 'TreeViewNode' hasn't been assigned. Please assing the treeview you want to operate on.");

                if (this.treeViewNode.Index != 0)
                {
                    if (this.treeViewNode.Parent != null)
                    {
                        int nIndex = this.treeViewNode.Index;  
                        TreeNode parent = this.treeViewNode.Parent; 
                        TreeNode tnClone = (TreeNode)this.treeViewNode.Clone();

                        // The clone is added before the original is removed; the original sits
                        // after index nIndex - 1, so that target index stays valid.
                        parent.Nodes[nIndex - 1].Nodes.Add(tnClone);

                        this.treeViewNode.Remove();
                        this.trvParent.SelectedNode = tnClone;
                        this.treeViewNode = tnClone;
                    }
                    else
                    {
                        int nIndex = this.treeViewNode.Index;

                        TreeNode tnClone = (TreeNode)this.treeViewNode.Clone();

                        this.trvParent.Nodes[nIndex - 1].Nodes.Add(tnClone);

                        this.treeViewNode.Remove();
                        this.trvParent.SelectedNode = tnClone;
                        this.treeViewNode = tnClone;
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // Any failure other than a NullReferenceException is shown to the user in a
                // message box and not passed to the caller.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Swaps the node with its next sibling; the last node in a collection stays where it is.
        /// </summary>
        public void MoveDown()
        {
            try
            {
                if (this.treeViewNode == null)
                    throw new NullReferenceException("The Property 'TreeViewNode' hasn't been assigned. Please assing the treeview you want to operate on.");

                if (this.treeViewNode.NextNode != null)
                {
                    if (this.treeViewNode.Level >= 1)
                    {
                        int nIndex = this.treeViewNode.Index;
                        TreeNode parent = this.treeViewNode.Parent;

                        TreeNode[] tnClones = new TreeNode[] { (TreeNode)this.treeViewNode.Clone(), (TreeNode)this.treeViewNode.NextNode.Clone() };

                        // Both nodes are removed, and their saved position nIndex is used to
                        // rebuild them. At index 1, the next sibling's clone goes to 1 and this
                        // node's clone goes to 2.
                        this.treeViewNode.NextNode.Remove();
                        this.treeViewNode.Remove();
                       
                        parent.Nodes.Insert(nIndex, tnClones[1]);
                        parent.Nodes.Insert(nIndex + 1, tnClones[0]);

                        this.trvParent.SelectedNode = tnClones[0];
                        this.treeViewNode = tnClones[0];
                    }
                    else
                    {

                        int nIndex = this.treeViewNode.Index;
                        TreeNode[] tnClones = new TreeNode[] { (TreeNode)this.treeViewNode.Clone(), (TreeNode)this.treeViewNode.NextNode.Clone() };

                        this.treeViewNode.NextNode.Remove();
                        this.treeViewNode.Remove();

                        this.trvParent.Nodes.Insert(nIndex, tnClones[1]);
                        this.trvParent.Nodes.Insert(nIndex +1 , tnClones[0]);

                        this.trvParent.SelectedNode = tnClones[0];
                        this.treeViewNode = tnClones[0];

                    }
                }
            }
            catch (NullReferenceException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Moves the node out one level, placing it directly after its current parent; root nodes
        /// at level 0 are left untouched.
        /// </summary>
        public void MoveLeft()
        {
            try
            {
                if (this.treeViewNode == null)
                    throw new NullReferenceException("The Property 'TreeViewNode' hasn't been assigned. Please assing the treeview you want to operate on.");

                if (this.treeViewNode.Level >= 2)
                {
                    TreeNode tnClone = (TreeNode)this.treeViewNode.Clone();

                    // Inserting at the index of the parent's next sibling puts the clone just
                    // after the parent. If the parent is at 0 and its next sibling at 1, the clone
                    // takes index 1. With no next sibling, the clone is appended.
                    if (this.treeViewNode.Parent.NextNode != null)
                        this.treeViewNode.Parent.Parent.Nodes.Insert(this.treeViewNode.Parent.NextNode.Index, tnClone);
                    else
                        this.treeViewNode.Parent.Parent.Nodes.Add(tnClone);

                    this.treeViewNode.Remove();
                    this.trvParent.SelectedNode = tnClone;
                    this.treeViewNode = tnClone;

                }
                else
                {
                    // A level 1 node's parent is a root, so the clone goes into the TreeView's own
                    // root collection instead of a grandparent's Nodes.
                    if (this.treeViewNode.Level == 1)
                    {
                        TreeNode tnClone = (TreeNode)this.treeViewNode.Clone();

                        if (this.treeViewNode.Parent.NextNode != null)
                            this.treeViewNode.TreeView.Nodes.Insert(this.treeViewNode.Parent.NextNode.Index, tnClone);
                        else
                        {
                            this.treeViewNode.TreeView.Nodes.Add(tnClone);
                        }

                        this.treeViewNode.Remove();
                        this.trvParent.SelectedNode = tnClone;
                        this.treeViewNode = tnClone;
                    }
                }

            }
            catch (NullReferenceException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }
}
