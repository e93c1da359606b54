namespace SW_API.Addin
{
    using System.Collections.Generic;
    using System.Linq;


    /// <summary>
    ///   ドキュメント用ユーザーイベント処理クラスの共通セット。
    /// </summary>
    public abstract class EvtHandler
    {
        /// <summary>
        ///   ドキュメント。
        /// </summary>
        protected ModelDocument _modDoc;

        protected AddIn _addin;

        /// <summary>
        /// One handler per view. Keys compare through ModelView's Equals and GetHashCode.
        /// </summary>
        protected Dictionary<ModelView, DocViewHandler> _openModelViews = new Dictionary<ModelView, DocViewHandler>();

        /// <summary>
        ///   イベント ハンドラのインストール先を指定して、クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="modDoc">ドキュメント。</param>
        public EvtHandler(ModelDocument modDoc, AddIn addin)
        {
            this._modDoc = modDoc;
            this._addin = addin;
        }

        /// <summary>
        /// DocViewHandler calls this back on detach. An unknown view is ignored, and the result is
        /// always true.
        /// </summary>
        public bool DetachModelViewEventHandler(ModelView mView)
        {
            if (this._openModelViews.ContainsKey(mView))
            {
                this._openModelViews.Remove(mView);
            }

            return true;
        }

        /// <summary>
        ///   モデル ビュー イベント ハンドラを解除します。
        /// </summary>
        /// <returns>処理結果。</returns>
        public bool DisconnectModelViews()
        {
            // Returns false when no views are tracked. The calls to it shown here ignore the
            // result.
            if (this._openModelViews.Count == 0)
            {
                return false;
            }

            // A foreach would throw InvalidOperationException here. DetachEventHandlers calls back
            // into DetachModelViewEventHandler, which removes the entry mid-loop, so the first
            // entry is taken each time instead. The Remove that follows then finds nothing.
            while (this._openModelViews.Any())
            {
                var kv = this._openModelViews.First();
                kv.Value.DetachEventHandlers();
                this._openModelViews.Remove(kv.Key);
            }

            return true;
        }


        /// <summary>
        /// Attach document event handler(s).
        /// Override this to attach events in derrived classes.
        /// </summary>
        /// <returns>True if the function succeeds, false if not.</returns>
        public virtual bool AttachEventHandlers()
        {
            return true;
        }

        /// <summary>
        /// Detach document event handler(s).
        /// Override in derived classes.
        /// </summary>
        /// <returns>True if the function succeeds, false if not.</returns>
        public virtual bool DetachEventHandlers()
        {
            return true;
        }

        public bool ConnectModelViews()
        {
            // Views are walked via GetNext until null. Views already tracked are skipped, so
            // repeat calls do not double-register.
            for (var mView = this._modDoc.GetFirstModelView(); mView != null; mView = mView.GetNext())
            {
                if (!this._openModelViews.ContainsKey(mView))
                {
                    var h = new DocViewHandler(this._addin, mView, this);
                    h.AttachEventHandlers();
                    this._openModelViews.Add(mView, h);
                }
            }

            return true;
        }
    }
}
