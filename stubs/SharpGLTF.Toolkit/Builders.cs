// Stands in for SharpGLTF.Toolkit, not served here (SharpGLTF.Core 1.0.7 has no builders): the scene and material
// builders the 3D export keeps. A plain stand-in: it builds nothing.
namespace SharpGLTF.Scenes
{
    public class SceneBuilder { }
}

namespace SharpGLTF.Materials
{
    public class MaterialBuilder { }
}
