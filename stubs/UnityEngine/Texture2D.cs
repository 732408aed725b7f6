// Stand-in for the Unity engine's Texture2D class (UnityEngine.dll), so that the library builds
// and runs outside Unity. It holds no pixels: Unity is a whole engine and is not rebuilt here.

namespace UnityEngine {
  public class Texture2D {

    /// Makes a texture of the given size, as game code does.
    public Texture2D (int width, int height) {
    }
  }
}
