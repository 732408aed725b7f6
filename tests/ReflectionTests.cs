/*
 * Checks the reflection helpers against small fixture types. RegisterPluginTypes must call the
 * named static method on every type carrying the given attribute, once per call, and skip unmarked
 * types. InvokeMember must reach a private instance method and return its result.
 * GetCustomAttributes must include inherited attributes only when no attribute type is given.
 */
using System;
using System.ComponentModel;
using Xunit;

namespace miberen.tests {
  public class TestPluginAttribute : Attribute {
  }

  [TestPlugin]
  public class FirstPlugin {
    /// <summary>
    /// These counters are static and persist across tests, so the expected count of 1 holds only
    /// while this is the one test that registers TestPluginAttribute types.
    /// </summary>
    public static int Calls;
    public static void Register () { Calls++; }
  }

  [TestPlugin]
  public class SecondPlugin {
    public static int Calls;
    public static void Register () { Calls++; }
  }

  public class UnmarkedType {
    public static int Calls;
    public static void Register () { Calls++; }
  }

  /// Description is an inherited attribute.
  [Description ("base")]
  public class DescribedBase {
    /// <summary>
    /// Private, so the test shows that InvokeMember finds non-public methods.
    /// </summary>
    int Add (int a, int b) { return a + b; }
  }

  public class DescribedChild : DescribedBase {
  }

  public class ReflectionTests {

    [Fact]
    public void RegisterPluginTypesCallsEachMarkedTypeOnce () {
      PluginRegistrySupport.RegisterPluginTypes (typeof (TestPluginAttribute), "Register");

      Assert.Equal (new[] { 1, 1, 0 },
        new[] { FirstPlugin.Calls, SecondPlugin.Calls, UnmarkedType.Calls });
    }

    [Fact]
    public void InvokeMemberCallsPrivateMethodWithArguments () {
      var result = RuntimeExtensions.InvokeMember (typeof (DescribedBase), "Add", new DescribedBase (),
        new object[] { 2, 3 });

      Assert.Equal (5, result);
    }

    [Fact]
    public void GetCustomAttributesSeesInheritedOnlyWithoutAttributeType () {
      Assert.Empty (RuntimeExtensions.GetCustomAttributes (typeof (DescribedChild), typeof (DescriptionAttribute)));
      Assert.Single (RuntimeExtensions.GetCustomAttributes (typeof (DescribedBase), typeof (DescriptionAttribute)));
      Assert.IsType<DescriptionAttribute> (Assert.Single (RuntimeExtensions.GetCustomAttributes (typeof (DescribedChild))));
    }
  }
}
