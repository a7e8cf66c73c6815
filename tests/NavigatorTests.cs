/*
 * Runs xUnit tests of Navigator against nodes in a real TreeView. Each test builds a tree with
 * Node and View, applies moves, compares the result as a Dump string and checks SelectedNode. The
 * navigator is kept between calls because the tests expect it to follow the node it moved. Each
 * move test ends with a fresh navigator on a node that cannot move that way, and expects no change
 * and no exception.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PELSANIA.TreeNodeNavigator.Tests
{
    public class NavigatorTests
    {
        /// <summary>
        /// The children are given to the constructor, so a whole subtree exists before it is added
        /// to a view.
        /// </summary>
        private static TreeNode Node(string text, params TreeNode[] children)
        {
            return new TreeNode(text, children);
        }

        private static TreeView View(params TreeNode[] roots)
        {
            TreeView view = new TreeView();
            // The nodes must sit in a TreeView, because the navigator rejects a detached node.
            view.Nodes.AddRange(roots);
            return view;
        }

        // "A,B[B1,B2]" for root A and root B with children B1 and B2.
        private static string Dump(TreeNodeCollection nodes)
        {
            // Dump uses only Text, so the test trees keep the texts unique within each level.
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Nodes.Count == 0 ? n.Text : n.Text + "[" + Dump(n.Nodes) + "]"));
        }

        [Fact]
        public void TreeViewNodeRefusesANodeOutsideATreeView()
        {
            // ThrowsAny accepts any exception type, so only the message text is pinned down.
            Exception ex = Assert.ThrowsAny<Exception>(() => new Navigator().TreeViewNode = new TreeNode("A"));
            Assert.Contains("does not belong to a treeview", ex.Message);
        }

        [Fact]
        public void MoveUpSwapsWithThePreviousSibling()
        {
            TreeNode a = Node("A"), b = Node("B", Node("B1", Node("x")), Node("B2"), Node("B3"));
            TreeView view = View(a, Node("C"), b);

            // The navigator follows the moved node, so it moves on without a new assignment.
            Navigator navigator = new Navigator { TreeViewNode = b };
            // Roots A,C,B become A,B,C and then B,A,C, and B carries its children along.
            navigator.MoveUp();
            navigator.MoveUp();
            Assert.Equal("B[B1[x],B2,B3],A,C", Dump(view.Nodes));
            Assert.Same(view.Nodes[0], view.SelectedNode);

            // B3 at index 2 moves to index 1 and then to index 0.
            navigator.TreeViewNode = view.Nodes[0].Nodes[2];
            navigator.MoveUp();
            navigator.MoveUp();
            Assert.Equal("B[B3,B1[x],B2],A,C", Dump(view.Nodes));
            Assert.Same(view.Nodes[0].Nodes[0], view.SelectedNode);

            // The first child has no previous sibling.
            new Navigator { TreeViewNode = view.SelectedNode }.MoveUp();
            Assert.Equal("B[B3,B1[x],B2],A,C", Dump(view.Nodes));
        }

        [Fact]
        public void MoveDownSwapsWithTheNextSibling()
        {
            TreeNode a = Node("A", Node("x")), b = Node("B", Node("B1"), Node("B2"), Node("B3"));
            TreeView view = View(a, b, Node("C"));

            Navigator navigator = new Navigator { TreeViewNode = a };
            // Roots A,B,C become B,A,C and then B,C,A, with x still under A.
            navigator.MoveDown();
            navigator.MoveDown();
            Assert.Equal("B[B1,B2,B3],C,A[x]", Dump(view.Nodes));
            Assert.Same(view.Nodes[2], view.SelectedNode);

            navigator.TreeViewNode = view.Nodes[0].Nodes[0];
            navigator.MoveDown();
            navigator.MoveDown();
            Assert.Equal("B[B2,B3,B1],C,A[x]", Dump(view.Nodes));
            Assert.Same(view.Nodes[0].Nodes[2], view.SelectedNode);

            // The last child has no next sibling.
            new Navigator { TreeViewNode = view.SelectedNode }.MoveDown();
            Assert.Equal("B[B2,B3,B1],C,A[x]", Dump(view.Nodes));
        }

        [Fact]
        public void MoveRightIndentsUnderThePreviousSibling()
        {
            TreeNode a = Node("A"), c = Node("C", Node("x"));
            TreeView view = View(a, Node("B", Node("B1"), Node("B2", Node("y"))), c);

            Navigator navigator = new Navigator { TreeViewNode = c };
            // The previous sibling of C is B, so C becomes the last child of B, after B2, and
            // keeps x.
            navigator.MoveRight();
            Assert.Equal("A,B[B1,B2[y],C[x]]", Dump(view.Nodes));
            Assert.Same(view.Nodes[1].Nodes[2], view.SelectedNode);

            // The previous sibling of C is now B2, giving B2[y,C[x]]; the next move nests C under
            // y, its new previous sibling.
            navigator.MoveRight();
            navigator.MoveRight();
            Assert.Equal("A,B[B1,B2[y[C[x]]]]", Dump(view.Nodes));
            Assert.Same(view.Nodes[1].Nodes[1].Nodes[0].Nodes[0], view.SelectedNode);

            // A, the first root, has no previous sibling to go under.
            new Navigator { TreeViewNode = a }.MoveRight();
            Assert.Equal("A,B[B1,B2[y[C[x]]]]", Dump(view.Nodes));
        }

        [Fact]
        public void MoveLeftOutdentsToRightAfterTheParent()
        {
            TreeNode a = Node("A"), x = Node("x", Node("x1"));
            TreeView view = View(a, Node("B", Node("B1"), Node("B2", x, Node("y"))), Node("C"));

            // Level 2, the parent B2 has no next sibling.
            Navigator navigator = new Navigator { TreeViewNode = x };
            // The parent of x is B2, so x goes right after B2 and becomes the last child of B.
            navigator.MoveLeft();
            Assert.Equal("A,B[B1,B2[y],x[x1]],C", Dump(view.Nodes));
            Assert.Same(view.Nodes[1].Nodes[2], view.SelectedNode);

            // Level 2, the parent B2 has a next sibling.
            new Navigator { TreeViewNode = view.Nodes[1].Nodes[1].Nodes[0] }.MoveLeft();
            Assert.Equal("A,B[B1,B2,y,x[x1]],C", Dump(view.Nodes));
            Assert.Same(view.Nodes[1].Nodes[2], view.SelectedNode);

            // Level 1: among the roots, right after B.
            navigator.MoveLeft();
            Assert.Equal("A,B[B1,B2,y],x[x1],C", Dump(view.Nodes));
            Assert.Same(view.Nodes[2], view.SelectedNode);
            Assert.Same(view.Nodes[2], navigator.TreeViewNode);

            // A root has no parent, so it cannot move further left.
            new Navigator { TreeViewNode = a }.MoveLeft();
            Assert.Equal("A,B[B1,B2,y],x[x1],C", Dump(view.Nodes));
        }

        [Fact]
        public void EachMoveNeedsTheNodeToBeAssignedFirst()
        {
            Navigator navigator = new Navigator();
            // Each of the four moves is tried on a navigator that has no node assigned.
            foreach (Action move in new Action[] { navigator.MoveUp, navigator.MoveDown, navigator.MoveLeft, navigator.MoveRight })
                Assert.Contains("hasn't been assigned", Assert.ThrowsAny<Exception>(move).Message);
        }
    }
}
