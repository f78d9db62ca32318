/*
 * A PureMVC proxy base that loads typed config. readConfig fetches raw text with a new
 * configReader and turns it into configDataType with a new configParser; e.g. JsonConfigReader
 * with JsonConfigParser gives JsonData.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Observer;
 
public class ProxyEx<configDataType, configReader, configParser> : Notifier, IProxy where configReader : IConfigReader, new() where configParser : IConfigParser<configDataType>, new() {
  

    #region IProxy Members

    public static string NAME = "Proxy";

    public string ProxyName { get; set; }
    public object Data { get; set; }

    public virtual void OnRegister() { }
    public virtual void OnRemove() { }

    private IConfigReader reader;
    private IConfigParser<configDataType> parser;
    protected configDataType readConfig(string path) {
        return parser.parseStr(reader.readConfig(path));
    }


    public ProxyEx() {
        reader = new configReader();
        parser = new configParser();
    }
    #endregion
}
