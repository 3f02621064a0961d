using System.Collections.Generic;
using FenreLor;
using Xunit;

namespace Desktop.Tests
{
    public class TreeNodeTests
    {
        // The description editor builds its tree with Add and hands out copies of found nodes.
        [Fact]
        public void ClonedSubtreeIsIndependent()
        {
            TreeNode<string> root = new TreeNode<string>("root");
            TreeNode<string> granite = new TreeNode<string>("granite");
            root.Add(granite);
            granite.AddChild("absolute black");

            TreeNode<string> copy = root.FindNode(s => s == "granite").Clone();
            copy.AddChild("kashmir white");

            Assert.Equal("granite", copy.Data);
            Assert.Equal(2, copy.Children.Count);
            Assert.Equal(1, granite.Children.Count);
            List<string> visited = new List<string>();
            root.Traverse(s => visited.Add(s));
            Assert.Equal(new[] { "root", "granite", "absolute black" }, visited);
        }
    }
}
