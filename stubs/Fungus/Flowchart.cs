// Stand-in for Fungus's Flowchart (outside code): named blocks of "call method" commands, run through SendMessage.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        readonly Dictionary<string, Block> blocks = new Dictionary<string, Block>();

        // Host: the scene's story content.
        public Block AddBlock(string blockName)
        {
            return blocks[blockName] = new Block();
        }

        public bool HasBlock(string blockName)
        {
            return blocks.ContainsKey(blockName);
        }

        public bool ExecuteBlock(string blockName)
        {
            Block block;
            if (!blocks.TryGetValue(blockName, out block))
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
        readonly List<(GameObject target, string method)> commands = new List<(GameObject, string)>();

        internal Block() { }

        // Adds a "call method" command; returns the block so calls can be chained.
        public Block CallMethod(GameObject targetObject, string methodName)
        {
            commands.Add((targetObject, methodName));
            return this;
        }

        internal void Execute()
        {
            foreach (var command in commands.ToArray())
                if (command.target != null) command.target.SendMessage(command.method);
        }
    }
}
