// Stands in for SharpGLTF.Toolkit, not served here (SharpGLTF.Core 1.0.7 has no builders): the scene and material
// builders the 3D export keeps. A plain stand-in: a named builder that builds nothing.
namespace SharpGLTF.Scenes
{
    public class SceneBuilder
    {
        public SceneBuilder() { }

        public SceneBuilder(string name) { Name = name; }

        public string Name { get; set; }
    }
}

namespace SharpGLTF.Materials
{
    public class MaterialBuilder
    {
        public MaterialBuilder() { }

        public MaterialBuilder(string name) { Name = name; }

        public string Name { get; set; }
    }
}
