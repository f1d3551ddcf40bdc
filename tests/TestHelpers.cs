/*
 * Provides the tests with fresh temp folders and blank image files, lookups that reach a form's
 * controls and tool strip buttons by name, and comma-joined child names for comparing a project
 * tree with its on-screen tree.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The forms share one X display under Mono, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SotaRec_Photo.Tests
{
    static class TestHelpers
    {
        public static string NewDir()
        {
            // The GUID in "N" format is 32 hex digits without hyphens, so each call gets a new
            // folder, and that folder is not removed afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "sotarec_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Image(string dir, string name, int width, int height, ImageFormat format)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, format);
            }
            return path;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // The search covers nested children too and takes the first match, so a missing name
            // throws IndexOutOfRangeException.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Find<ToolStrip>(form, "toolStrip1").Items[button].PerformClick();
        }

        public static string Names(BaseTreeElement elem)
        {
            // Only direct children are listed, in order, for example "a,b".
            return string.Join(",", elem.child.Select(c => c.putName));
        }

        public static string Names(TreeNode node)
        {
            return string.Join(",", node.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }
}
