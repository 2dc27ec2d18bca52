/*
 * Base dialog window that reshapes Windows hit-testing to control moving and resizing. WndProc
 * lets the default handler answer WM_NCHITTEST first, then edits m.Result. With Movable off, a
 * caption hit becomes a client hit, so dragging the title bar does nothing. With a sizable border,
 * any edge or caption result is recomputed by ReCheckNcHitTest from the cursor position, which
 * SplitPointer unpacks from LParam. CreateParams adds a window class style whenever ControlBox is
 * false, and the designer sets ControlBox false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CommonLib.Forms
{
    /// <summary>
    /// CDialogForm 
    ///
    /// 機能：Windowsフォーム(ダイアログ用)
    /// 更新：2022/10/19 初版
    /// </summary>
    public partial class CDialogForm : Form
    {
        #region "定数定義"

        /// <summary>
        /// ウィンドウメッセージ(ヒットテスト)
        /// </summary>
        protected const int WM_NCHITTEST = 0x0084;

        /// <summary>
        /// ヒットテスト結果：クライアント領域
        /// </summary>
        protected const int HTCLIENT = 1;

        /// <summary>
        /// ヒットテスト結果：タイトルバー
        /// </summary>
        protected const int HTCAPTION = 2;

        /// <summary>
        /// ヒットテスト結果：下枠
        /// </summary>
        protected const int HTBOTTOM = 15;

        /// <summary>
        /// ヒットテスト結果：左下枠
        /// </summary>
        protected const int HTBOTTOMLEFT = 16;

        /// <summary>
        /// ヒットテスト結果：右下枠
        /// </summary>
        protected const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// ヒットテスト結果：左枠
        /// </summary>
        protected const int HTLEFT = 10;

        /// <summary>
        /// ヒットテスト結果：右枠
        /// </summary>
        protected const int HTRIGHT = 11;

        /// <summary>
        /// ヒットテスト結果：上枠
        /// </summary>
        protected const int HTTOP = 12;

        /// <summary>
        /// ヒットテスト結果：左上枠
        /// </summary>
        protected const int HTTOPLEFT = 13;

        /// <summary>
        /// ヒットテスト結果：右上枠
        /// </summary>
        protected const int HTTOPRIGHT = 14;

        #endregion "定数定義"

        #region "列挙型宣言"
        #endregion "列挙型宣言"


        #region "クラス変数宣言"
        #endregion "クラス変数宣言"


        #region "クラス定数宣言"
        #endregion "クラス定数宣言"


        #region "フィールド"
        #endregion "フィールド"


        #region "プロパティ"
        /// <remarks>
        /// コントロールボックス非表示の場合、閉じるボタンを無効にする
        /// </remarks>
        protected override CreateParams CreateParams
        {
            get
            {
                // WinForms reads CreateParams when it creates the window handle, so this choice
                // applies to the handle built at that time.
                if (ControlBox == true)
                {
                    return base.CreateParams;
                }
                else
                {
                    CreateParams cp = base.CreateParams;
                    cp.ClassStyle |= /* = CS_NOCLOSE*/0x200;
                    return cp;
                }
            }
        }

        /// <summary>
        /// フォームの移動を許可するかどうかを設定します。
        /// </summary>
        private bool _movable = true;
        /// <summary>
        /// These attributes only affect the designer's property grid; the default of true matches
        /// the field initializer.
        /// </summary>
        [Category("ウィンドウ スタイル")]
        [DefaultValue(true)]
        [Description("フォームの移動を許可するかどうかを設定します。")]
        public bool Movable
        {
            get { return this._movable; }
            set { this._movable = value; }
        }
        #endregion "プロパティ"


        #region "コンストラクタ"
        /// <summary>
        /// CDialogForm
        /// </summary>        
        /// <example>[使用例]
        ///	CDialogForm CDialogForm = new CDialogForm();
        /// </example>
        public CDialogForm()
        {
            InitializeComponent();
        }
        #endregion "コンストラクタ"


        #region "デストラクタ"
        #endregion "デストラクタ"


        #region "イベント処理メソッド"
        #endregion "イベント処理メソッド"


        #region "オーバーライドメソッド"
        /// <summary>
        /// ウィンドウメッセージ処理
        /// </summary>
        /// <param name="m">ウィンドウメッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // The base call runs first so m.Result already holds the system's hit-test answer that
            // the checks below adjust.
            base.WndProc(ref m);

            // This check runs before the resize recheck, so a caption hit changed to HTCLIENT here
            // no longer matches the list below and is not recomputed.
            if (this._movable == false)
            {
                // WM_NCHITTEST - マウス メッセージ
                if (m.Msg == WM_NCHITTEST)
                {
                    //タイトルバー上かどうか
                    if (m.Result.ToInt32() == HTCAPTION)
                    {
                        //2（HTCAPTION）から 1（HTCLIENT）にする
                        m.Result = (IntPtr)HTCLIENT;
                    }
                }
            }

            // With the designer's FixedSingle border this block is skipped; it applies only when a
            // derived form or caller picks a sizable style.
            if (this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                if (m.Msg == WM_NCHITTEST)
                {
                    if (m.Result == (IntPtr)HTLEFT
                     || m.Result == (IntPtr)HTRIGHT
                     || m.Result == (IntPtr)HTTOP
                     || m.Result == (IntPtr)HTBOTTOM
                     || m.Result == (IntPtr)HTTOPLEFT
                     || m.Result == (IntPtr)HTTOPRIGHT
                     || m.Result == (IntPtr)HTBOTTOMLEFT
                     || m.Result == (IntPtr)HTBOTTOMRIGHT
                     || m.Result == (IntPtr)HTCAPTION)
                    {
                        // Only border and caption answers are recomputed; client and other results
                        // from the base handler pass through unchanged.
                        m.Result = ReCheckNcHitTest(m.LParam);
                    }
                }
            }
        }
        #endregion "オーバーライドメソッド"


        #region "クラスメソッド"

        /// <summary>
        /// ヒットテスト結果の再判定
        /// </summary>
        /// <param name="LParam">マウス位置</param>
        /// <returns>ヒットテスト結果</returns>
        /// <remarks>
        /// フレームの厚さとタイトルバーの高さから
        /// マウスカーソルの位置に対応する領域を判定する
        /// </remarks>
        private IntPtr ReCheckNcHitTest(IntPtr LParam)
        {
            // 画面上のマウス位置
            Point mousePos = SplitPointer((int)LParam);
            // フォーム上のマウス位置
            Point dlgPos = new Point(mousePos.X - this.Location.X, mousePos.Y - this.Location.Y);

            // 画面のフレームサイズを取得
            Size frame = SystemInformation.FrameBorderSize;
            int CaptionH = SystemInformation.CaptionHeight;

            int bw = frame.Width;
            int bh = frame.Height;

            // Corners are tested before edges because each corner square also lies inside the edge
            // strips; e.g. with a 4x4 frame on a 300x200 form, point (298,1) falls in the
            // top-right square (296,0,4,4) and returns HTTOPRIGHT rather than HTTOP.
            if (new Rectangle(0, 0, bw, bh).Contains(dlgPos))
            {
                return (IntPtr)HTTOPLEFT;
            }

            if (new Rectangle(this.Width - bw, 0, bw, bh).Contains(dlgPos))
            {
                return (IntPtr)HTTOPRIGHT;
            }

            if (new Rectangle(0, this.Height - bh, bw, bh).Contains(dlgPos))
            {
                return (IntPtr)HTBOTTOMLEFT;
            }

            if (new Rectangle(this.Width - bw, this.Height - bh, bw, bh).Contains(dlgPos))
            {
                return (IntPtr)HTBOTTOMRIGHT;
            }

            if (new Rectangle(0, 0, this.Width, bw).Contains(dlgPos))
            {
                return (IntPtr)HTTOP;
            }

            if (new Rectangle(0, 0, bw, this.Height).Contains(dlgPos))
            {
                return (IntPtr)HTLEFT;
            }

            if (new Rectangle(this.Width - bw, 0, bw, this.Height).Contains(dlgPos))
            {
                return (IntPtr)HTRIGHT;
            }

            if (new Rectangle(0, this.Height - bh, this.Width, bh).Contains(dlgPos))
            {
                return (IntPtr)HTBOTTOM;
            }

            // The caption band starts at y=0 and overlaps the top strip, but points in that strip
            // were already returned as HTTOP, so only points lower than it and within
            // CaptionHeight reach here.
            if (new Rectangle(0, 0, this.Width, CaptionH).Contains(dlgPos))
            {
                return (IntPtr)HTCAPTION;
            }

            // Anything inside the frame strips and below the caption counts as client area.
            return (IntPtr)HTCLIENT;
        }

        /// <summary>
        /// マウス位置抽出
        /// </summary>
        /// <param name="LParam">メッセージのLParam</param>
        /// <returns>マウス位置</returns>
        private Point SplitPointer(int LParam)
        {
            // X is the low 16 bits and Y the high 16 bits, each cast to short so coordinates left
            // of or above the primary monitor stay negative; e.g. 0xFFFE0010 gives X=16, Y=-2.
            return new Point((short)(((uint)LParam) & 0xFFFF), (short)(((uint)LParam) >> 16 & 0xFFFF));
        }

        #endregion "クラスメソッド"
    }
}
