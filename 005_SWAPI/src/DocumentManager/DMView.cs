/*
 * Wraps a Document Manager drawing view, forwarding name and sheet reads and writes directly to it
 * and exposing the referenced model path and configuration as read-only values.
 */
namespace SW_API.DocumentManager
{
    public class DMView
    {
        private SolidWorks.Interop.swdocumentmgr.SwDMView2 _view;

        /// <summary>
        /// Internal, so only this assembly can create a wrapper; the view is stored as given,
        /// without a null check.
        /// </summary>
        internal DMView(SolidWorks.Interop.swdocumentmgr.SwDMView2 view)
        {
            _view = view;
        }

        /// <summary>
        /// 図ビューの名前を取得／設定する
        /// </summary>
        public string Name
        {
            get => _view.Name;
            set => _view.Name = value;
        }

        /// <summary>
        /// ビューが存在するシート名を取得／設定する
        /// </summary>
        public string SheetName
        {
            get => _view.SheetName;
            set => _view.SheetName = value;
        }

        /// <summary>
        /// ビューで参照している3D SOLIDWORKSドキュメントのフルパスを取得する
        /// </summary>
        public string ReferencedDocument => _view.ReferencedDocument;

        /// <summary>
        /// ビューで参照している3D SOLIDWORKSドキュメントのコンフィグレーション名を取得する
        /// </summary>
        public string ReferencedConfiguration => _view.ReferencedConfiguration;
    }
}
