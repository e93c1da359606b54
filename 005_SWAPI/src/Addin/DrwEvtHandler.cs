/*
 * Drawing-document event handler that hooks destroy, pre-save (save-as) and post-save
 * notifications and manages one DocViewHandler per open model view. AttachEventHandlers registers
 * the three document events, keeps their tokens in fields, then connects the views. Detaching
 * reverses this: it unregisters with the stored tokens, disconnects every view handler, and asks
 * the add-in to drop this document from its list. A destroy notification runs the same teardown.
 */
namespace SW_API.Addin
{
    /// <summary>
    ///   ドキュメント用イベント処理クラス。
    /// </summary>
    internal class DrwEvtHandler : EvtHandler
    {
        /// <summary>
        ///   ドキュメント。
        /// </summary>
        public DrawingDocument Imp
        {
            get
            {
                // Null when the wrapped document is not a DrawingDocument, so attaching would then
                // throw NullReferenceException.
                return this._modDoc as DrawingDocument;
            }
        }

        /// <summary>
        ///   イベント ハンドラのインストール先を指定して、クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="doc">ドキュメント。</param>
        public DrwEvtHandler(DrawingDocument doc, AddIn addin)
            : base(doc, addin)
        {
        }

        /// <summary>
        /// Tokens from the register calls, which the matching unregister calls need.
        /// </summary>
        private object DestroyNotifyEventHandler;
        private object FileSaveAsNotify2EventHandler;
        private object FileSavePostNotifyEventHandler;

        /// <summary>
        ///   イベント処理メソッドを登録します。
        /// </summary>
        /// <returns>処理結果。</returns>
        public override bool AttachEventHandlers()
        {
            this.DestroyNotifyEventHandler = this.Imp.registerDestroyNotifyEventHandler(this.OnDestroy);
            this.FileSaveAsNotify2EventHandler = this.Imp.registerFileSaveAsNotify2EventHandler(this.OnFileSavePre);
            this.FileSavePostNotifyEventHandler = this.Imp.registerFileSavePostNotifyEventHandler(this.OnFileSavePost);

            // Existing views already in _openModelViews are skipped, so reconnecting does not
            // duplicate view handlers.
            this.ConnectModelViews();
            return true;
        }

        /// <summary>
        ///   イベント処理メソッドを解除します。
        /// </summary>
        /// <returns>処理結果。</returns>
        public override bool DetachEventHandlers()
        {
            //
            // 登録時に取得したメソッド識別子を使用して、登録を解除します。
            //
            this.Imp.unregisterDestroyNotifyEventHandler(this.DestroyNotifyEventHandler);
            this.Imp.unregisterFileSaveAsNotify2EventHandler(this.FileSaveAsNotify2EventHandler);
            this.Imp.unregisterFileSavePostNotifyEventHandler(this.FileSavePostNotifyEventHandler);

            // Returns false without doing anything when no views are tracked.
            this.DisconnectModelViews();

            //
            // 親クラスのリストから自分を削除します。
            //
            this._addin.DetachModelEventHandler(this._modDoc);

            return true;
        }

        /// <summary>
        /// ドキュメントの保存前に実行されるドキュメントレベルのイベントを処理します。
        /// </summary>
        /// <param name="filePath">保存前のドキュメントのパス。</param>
        /// <returns>(int)HResults.S_OK。</returns>
        public virtual int OnFileSavePre(string filePath)
        {
            // Subclass hook called before a save; the base version accepts every save.
            return (int)HResults.S_OK;
        }

        /// <summary>
        /// ドキュメントの保存後に実行されるドキュメントレベルのイベントを処理します。
        /// </summary>
        /// <param name="type">保存の種類。</param>
        /// <param name="filePath">保存されたドキュメントのファイル名。</param>
        /// <returns>(int)HResults.S_OK。</returns>
        public virtual int OnFileSavePost(int type, string filePath)
        {
            return (int)HResults.S_OK;
        }

        /// <summary>
        /// ドキュメントの終了処理を行います。
        /// </summary>
        /// <param name="dummy">ダミー。</param>
        /// <returns>(int)HResults.S_OK。</returns>
        public int OnDestroy(int dummy)
        {
            // Closing the document triggers full teardown so no handlers stay registered on it.
            this.DetachEventHandlers();
            return (int)HResults.S_OK;
        }
    }
}
