/*
 * Defines a ScriptableObject asset, created from the Assets Create menu as Scriptable Machine,
 * that stores only a machine type. Its enum has the same names as MachineManager's but is a
 * separate type.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Machine",menuName ="Scriptable Machine")]

public class ScriptableMachine : ScriptableObject
{
    public enum MachineType
    {
        SCRAPCOLLECTOR,   //0
        WATERCOLLECTOR,   //1
        SOAPMACHINE,      //2
        BUBBLEMACHINE,    //3
        BUBBLEBARRAGE,    //4
        BUBBLEBLAST,      //5
        BUBBLEBATH,       //6
        BUBBLOON,         //7
        PYLON,            //8
        WATERFALL         //9
    }

    public MachineType machineType;



}
