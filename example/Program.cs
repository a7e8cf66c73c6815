/*
 * Opens a window whose tree is built from command-line paths, with four buttons that each give the
 * currently selected node to one shared Navigator and then call one of its moves. After each move
 * the tree is expanded again, and any exception is shown in a message box instead of ending the
 * program.
 */
using System;
using System.Windows.Forms;

namespace PELSANIA.TreeNodeNavigator.Example
{
    // A window to try each move by hand: a tree from the arguments (slash-separated paths such as
    // B/B1) and the buttons Up, Down, Left and Right that move the selected node.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            foreach (string path in args)
            {
                TreeNodeCollection nodes = tree.Nodes;
                foreach (string name in path.Split('/'))
                    nodes = (nodes[name] ?? nodes.Add(name, name)).Nodes;
            }
            tree.ExpandAll();

            Navigator navigator = new Navigator();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            void AddButton(string text, Action move)
            {
                Button button = new Button { Text = text };
                button.Click += (sender, e) =>
                {
                    try
                    {
                        // The node is read again on every click so the user's current choice wins;
                        // with nothing selected, the navigator keeps its earlier node or stays
                        // unassigned.
                        if (tree.SelectedNode != null)
                            navigator.TreeViewNode = tree.SelectedNode;
                        move();
                        tree.ExpandAll();
                    }
                    catch (Exception ex)
                    {
                        // A move made before any node was assigned ends up here as an error box
                        // rather than an unhandled exception.
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };
                buttons.Controls.Add(button);
            }
            AddButton("Up", navigator.MoveUp);
            AddButton("Down", navigator.MoveDown);
            AddButton("Left", navigator.MoveLeft);
            AddButton("Right", navigator.MoveRight);

            Form form = new Form { Text = "Navigator example" };
            form.Controls.Add(tree);
            // The Fill tree is added first so that it takes only the space left after the
            // bottom-docked panel.
            form.Controls.Add(buttons);
            Application.Run(form);
        }
    }
}
