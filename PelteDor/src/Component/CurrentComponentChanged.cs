/*
 * Event delegates taking a TreeNode; the second adds a ref cancel flag.
 */
using System.Windows.Forms;

namespace PelteDor.Component
{
    public delegate void CurrentComponentChanged(TreeNode curNode);

    public delegate void DelCurrentComponent(TreeNode curNode, ref bool cancel);
}
