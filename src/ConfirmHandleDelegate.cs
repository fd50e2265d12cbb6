namespace BelvoTix
{
    //确认窗口的按钮回调
    public delegate void ConfirmHandleDelegate();
}
