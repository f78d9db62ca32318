using UnityEngine;
//接口描述： 配置相关的接口 （用户需求设计层） IConfig
#region // 业务层类型定义
/// <summary>
/// 读取器，用于具体的读取配置
/// </summary>
public interface IConfigReader
{
    string readConfig(string path);
}
#endregion
#region // 具体业务层接口
/// <summary>
/// 定义个解析文件的接口
/// </summary>
public interface IConfigParser<T>
{
    T parseStr(string s);
}
#endregion
