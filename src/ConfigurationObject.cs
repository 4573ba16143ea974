/*
 * Base for configuration records: a name, a fresh GUID identity assigned on construction, and a
 * template id that points at another record.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ConfigurationObject
{
    [SerializeField]
    public string name;
    [SerializeField]
    public string objectId;
    [SerializeField]
    public string templateObjectId;

    public ConfigurationObject()
    {
        GenerateUniqueId();
    }

    public void GenerateUniqueId()
    {
        objectId = Guid.NewGuid().ToString();
    }

    public virtual string GetEditingName()
    {
        return name;
    }

}
