/*
 * Abstract base declaring reading from and writing to a JSON dictionary.
 */
using System.Collections.Generic;

public abstract class Model
{
    public abstract void DeSerialize(Dictionary<string, object> jsonObj);
    public abstract Dictionary<string, object> Serialize();
}
