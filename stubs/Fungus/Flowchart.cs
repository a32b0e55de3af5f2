// Stand-in for Fungus's Flowchart (outside code): named blocks of "call method" commands, run through SendMessage.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        readonly List<Block> blocks = new List<Block>();

        public Block AddBlock(string blockName)
        {
            Block block = new Block(blockName);
            blocks.Add(block);
            return block;
        }

        public Block FindBlock(string blockName)
        {
            return blocks.Find(b => b.BlockName == blockName);
        }

        public bool HasBlock(string blockName)
        {
            return FindBlock(blockName) != null;
        }

        public bool ExecuteBlock(string blockName)
        {
            Block block = FindBlock(blockName);
            if (block == null)
            {
                Debug.LogError("Block " + blockName + " does not exist");
                return false;
            }
            block.Execute();
            return true;
        }
    }

    public class Block
    {
        public string BlockName { get; private set; }
        public readonly List<CallMethod> CommandList = new List<CallMethod>();

        public Block(string blockName)
        {
            BlockName = blockName;
        }

        // Adds a "call method" command; returns the block so calls can be chained.
        public Block CallMethod(GameObject targetObject, string methodName)
        {
            CommandList.Add(new CallMethod { targetObject = targetObject, methodName = methodName });
            return this;
        }

        internal void Execute()
        {
            foreach (CallMethod command in CommandList.ToArray())
                command.Execute();
        }
    }

    public class CallMethod
    {
        public GameObject targetObject;
        public string methodName;

        public void Execute()
        {
            if (targetObject != null)
                targetObject.SendMessage(methodName);
        }
    }
}
