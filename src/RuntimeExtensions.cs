// Convience methods that match the .NET Core API for reflection. This
// makes it easier to port code between these environments.

using System;
using System.Reflection;

namespace miberen {
  /// <summary>
  /// Each static method forwards straight to the matching Type, EventInfo, PropertyInfo or Assembly
  /// reflection call, so callers can use a single call style.
  /// </summary>
  public class RuntimeExtensions {

    /// <summary>
    /// Matches only a public method whose parameter types exactly equal the given array; pass an
    /// empty array to select the parameterless overload.
    /// </summary>
    public static MethodInfo GetMethod(Type type, string methodName, Type[] parameters) {
      return type.GetMethod(methodName, parameters);
    }

    /// <summary>
    /// Returns the event's raise method only when it is public; C# events normally define none, so
    /// this is usually null.
    /// </summary>
    public static MethodInfo GetRaiseMethod( EventInfo eventInfo) {
      return eventInfo.GetRaiseMethod();
    }
    
    /// <summary>
    /// Finds public properties only; it throws AmbiguousMatchException when several properties
    /// share the name, such as overloaded indexers.
    /// </summary>
    public static PropertyInfo GetProperty(Type type, string propertyName) {
      return type.GetProperty(propertyName);
    }
    
    public static PropertyInfo[] GetProperties(Type type) {
      return type.GetProperties();
    }
    
    public static EventInfo[] GetEvents(Type type) {
      return type.GetEvents();
    }
    
    public static FieldInfo GetField(Type type, string fieldName) {
      return type.GetField(fieldName);
    }
    
    public static FieldInfo[] GetFields(Type type) {
      return type.GetFields();
    }
    
    public static bool IsSubclassOf(Type type, Type parentType) {
      return type.IsSubclassOf(parentType);
    }
    
    public static bool IsEnum(Type type) {
      return type.IsEnum;
    }
    
    public static Type[] GetTypes(Assembly targetAssemly) {
      return targetAssemly.GetTypes();
    }
    
    public static object[] GetCustomAttributes(Type type,
                                               Type attributeType, 
                                               bool inherit) {
      return type.GetCustomAttributes(attributeType, inherit);
    }
    
    public static object[] GetCustomAttributes(Type type, bool inherit) {
      return type.GetCustomAttributes(inherit);
    }

    /// <summary>
    /// Unlike the overloads that take an inherit flag, this one ignores attributes declared on base
    /// types.
    /// </summary>
    public static object[] GetCustomAttributes(Type type, Type attributeType) {
      return type.GetCustomAttributes(attributeType, false);
    }

    /// <summary>
    /// Returns every attribute on the type, including those inherited from base types.
    /// </summary>
    public static object[] GetCustomAttributes(Type type) {
      return type.GetCustomAttributes(true);
    }

    public static object[] GetCustomAttributes(PropertyInfo propInfo, Type type, bool inherit) {
      return propInfo.GetCustomAttributes(type, inherit);
    }
    
    public static bool IsAssignableFrom(Type type, Type otherType) {
      return type.IsAssignableFrom(otherType);
    }
    
    /// <summary>
    /// Calls a non-public instance method named by name on the object var; with these binding
    /// flags, public and static methods are not matched.
    /// </summary>
    public static object InvokeMember(Type type,
                                      string name,
                                      object var,
                                      object[] parameters) {
      return type.InvokeMember(name,
                               BindingFlags.InvokeMethod |
                                 BindingFlags.NonPublic |
                                  BindingFlags.Instance,
                                     null,
                                     var,
                                     parameters);
    }
  }
}
