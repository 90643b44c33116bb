using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

/// <summary>
/// A message sent through the facade: the body handed to the command.
/// </summary>
public interface IMessage {
    object Body { get; }
}

public class Message : IMessage {
    public Message(object body) {
        Body = body;
    }

    public object Body { get; private set; }
}

/// <summary>
/// A command made anew for each message sent under the name it is registered with.
/// </summary>
public class ControllerCommand {
    public virtual void Execute(IMessage message) {
    }
}

/// <summary>
/// Keeps the commands by message name and the managers by ManagerName. Managers are components on
/// the scene object "GameManager".
/// </summary>
public class Facade {
    private Dictionary<string, Type> commands = new Dictionary<string, Type>();
    private Dictionary<string, object> managers = new Dictionary<string, object>();
    private GameObject gameManager;

    protected Facade() {
        InitFramework();
    }

    protected virtual void InitFramework() {
    }

    public void RegisterCommand(string commandName, Type commandType) {
        commands[commandName] = commandType;
    }

    public void RemoveMultiCommand(params string[] commandNames) {
        foreach (string commandName in commandNames) {
            commands.Remove(commandName);
        }
    }

    public void SendMessageCommand(string message, object body = null) {
        Type commandType;
        if (!commands.TryGetValue(message, out commandType)) return;
        ControllerCommand command = (ControllerCommand)Activator.CreateInstance(commandType);
        command.Execute(new Message(body));
    }

    public T AddManager<T>(string typeName) where T : Component {
        if (gameManager == null) {
            gameManager = GameObject.Find(ManagerName.Game);
        }
        Debug.Log("AddManager " + typeName);
        T manager = gameManager.AddComponent<T>();
        managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class {
        object manager;
        managers.TryGetValue(typeName, out manager);
        return manager as T;
    }
}
