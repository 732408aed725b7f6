/*
 * Checks TextureCache. AddTexture returns a new id for each texture unless an id is given.
 * GetTexture returns the same instance each time, and passing true removes the entry, so later
 * lookups give null, as unknown ids do.
 */
using UnityEngine;
using Xunit;

namespace miberen.tests {
  public class TextureCacheTests {

    [Fact]
    public void AddedTextureIsReturnedUnderItsNewId () {
      var texture = new Texture2D (2, 2);

      var id = TextureCache.AddTexture (texture);

      Assert.NotEqual (id, TextureCache.AddTexture (new Texture2D (2, 2)));
      Assert.Same (texture, TextureCache.GetTexture (id));
      // Read a second time to show that a plain get leaves the texture cached.
      Assert.Same (texture, TextureCache.GetTexture (id));
    }

    [Fact]
    public void GivenIdIsUsedAndDeletingGetRemovesTheTexture () {
      var texture = new Texture2D (2, 2);

      TextureCache.AddTexture ("given-id", texture);

      Assert.Same (texture, TextureCache.GetTexture ("given-id", true));
      Assert.Null (TextureCache.GetTexture ("given-id"));
      Assert.Null (TextureCache.GetTexture ("unknown-id"));
    }
  }
}
