namespace PriveLio.Promotion
{
    using System;
    using PriveLio.Diagnostics;

    public class Banner
    {
        protected enum Status
        {
            None,
            Init,
            Loading,
            Loaded,
        };

        protected Status status;
        protected bool visible;

        public static Banner Create(string stype, AdManagerV3.AdType adType, string key1, string key2, bool onBottom)
        {
            Banner instance = null;
            switch (stype)
            {
                case "admob":
                    instance = new AdMobBannerImpl(onBottom, key1);
                    break;
                case "adx":
                    instance = new AdMobBannerImpl(onBottom, key1);
                    break;
                default:
                    break;
            }

            Debugger.Assert(instance != null, "Banner.Create Fail : UnknownType " + stype);

            return instance;
        }

        public bool IsLoaded
        {
            get
            {
                return status == Status.Loaded;
            }
        }

        public bool IsLoading
        {
            get
            {
                return status == Status.Loading;
            }
        }

        public void Initialize()
        {
            OnInit();

            status = Status.Init;
        }

        public void Load(Action<bool> onLoaded)
        {
            Debugger.Log(GetType().Name + "] Banner.Load");

            // a destroyed banner is made anew
            if (status == Status.None)
            {
                Initialize();
            }

            status = Status.Loading;

            OnLoad(result =>
            {
                Debugger.Log(GetType().Name + "] Banner.LResult : " + result);
                var success = "success" == result;

                status = success ? Status.Loaded : Status.Init;

                if (onLoaded != null)
                    onLoaded(success);
            }
            );
        }

        public void Show()
        {
            Debugger.Log(GetType().Name + "] Banner.Show");
            if (status == Status.None) return;

            OnShow();
            visible = true;
        }

        public void Hide()
        {
            Debugger.Log(GetType().Name + "] Banner.Hide");
            if (status == Status.None) return;

            OnHide();
            visible = false;
        }

        public void Destroy()
        {
            Debugger.Log(GetType().Name + "] Banner.Destroy");
            if (status == Status.None) return;

            OnDestroy();
            status = Status.None;
            visible = false;
        }

        protected virtual int GetBannerHeightInPixelImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.GetBannerHeightInPixel called : " + this.GetType().FullName);
            return 0;
        }

        protected virtual void OnInit()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Init called : " + this.GetType().FullName);
        }

        protected virtual void OnLoad(Action<string> onLoaded)
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Load called : " + this.GetType().FullName);
        }

        protected virtual void OnShow()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Show called : " + this.GetType().FullName);
        }

        protected virtual void OnHide()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Hide called : " + this.GetType().FullName);
        }

        protected virtual void OnDestroy()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Destroy called : " + this.GetType().FullName);
        }
    }
}
