/*
 * Turns a JSON string into a LitJson JsonData tree; this is the parser ProxyEx uses for config
 * text.
 */
using LitJson;
 
public class JsonConfigParser : IConfigParser<JsonData> {
    public JsonData parseStr(string s) {
        var fileINfo = JsonMapper.ToObject(new JsonReader(s));
        return fileINfo;
    }
}
