/*
 * Holds one sub-scene's enum, name, component type and IsAsync flag (false by default); private
 * setters fix them at construction.
 */
using System;

public class SubSceneData
{   
    public eSUBSCENE eSubScene { get; private set; }
    public string Name { get; private set; }
    public Type SubSceneType { get; private set; }
    public bool IsAsync { get; private set; }

    public SubSceneData(eSUBSCENE subScene, string name, Type subSceneType, bool isAsync = false)
    {
        eSubScene = subScene;
        Name = name;
        SubSceneType = subSceneType;
        IsAsync = isAsync;
    }
}
