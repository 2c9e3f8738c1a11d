using MahApps.Metro.Controls;
using System.Collections.Generic;
using System.Windows;


namespace LandaRen
{
    internal class WindowMgr
    {
        private WindowMgr() { }
        public static WindowMgr GetInstance()
        {
            return _instance;
        }
        public void RegisterWindow(WSWindowType winType, object obj)
        {
            if (getWindowByType(winType) == null)
            {
                WSWindow win = new WSWindow();
                win.WinType = winType;
                win.Obj = obj;
                _list.Add(win);
            }
        }

        public void RemoveWindow(WSWindowType winType)
        {
            WSWindow win = getWindowByType(winType);
            if (win != null)
            {
                _list.Remove(win);
            }
        }

        public bool IsWindowExist(WSWindowType winType)
        {
            return getWindowByType(winType) != null;
        }

        public void ActivateWindow(WSWindowType winType)
        {
            WSWindow win = getWindowByType(winType);
            if (win != null)
            {
                win.Activate();
            }
        }

        private WSWindow getWindowByType(WSWindowType winType)
        {
            foreach (WSWindow win in _list)
            {
                if (win.WinType == winType)
                {
                    return win;
                }
            }
            return null;
        }

        private static WindowMgr _instance = new WindowMgr();

        private List<WSWindow> _list = new List<WSWindow>();
    }

    class WSWindow
    {
        private WSWindowType _winType;
        private object _obj;

        public WSWindowType WinType
        {
            get { return _winType; }
            set { _winType = value; }
        }

        public object Obj
        {
            get { return _obj; }
            set { _obj = value; }
        }

        public void Activate()
        {
            if (_obj == null)
            {
                return;
            }
            Window win = (_obj as MetroWindow);
            win.WindowState = WindowState.Normal;
            win.Activate();
        }
    }
}
