public enum SceneName //场景名称
{
    Start,//启动场景
    Login,//登录场景
    Hall,//大厅场景
    Game,//游戏中场景
    LoginTest,//动态登录测试场景
    Main
}
