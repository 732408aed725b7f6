/*
 * Finds every type carrying the given attribute in loaded assemblies whose name starts with
 * Assembly-CSharp, then calls the named static method on each type.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace miberen {
  public class PluginRegistrySupport{

    public static void RegisterPluginTypes(Type attributeType, String registerFunction){
      foreach(var assembly in AppDomain.CurrentDomain.GetAssemblies()){
        if( assembly.FullName.StartsWith("Assembly-CSharp") ){
          var types = assembly.GetTypes();
          var registerTypes = types.Where(type => Attribute.IsDefined(type, attributeType));
          foreach(var registerType in registerTypes){
            var registerMethod = registerType.GetMethod(registerFunction);
            // A null target and null arguments mean the named method must be static and take no
            // parameters.
            registerMethod.Invoke(null, null);
          }
        }
      }
    }

  }
}
