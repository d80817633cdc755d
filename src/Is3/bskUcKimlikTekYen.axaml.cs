/*
 * A Canvas-hosted user control that shows one content visual inside a border and lets the user
 * move, rotate and resize it by dragging thumbs, and change it through a context menu. The
 * constructor attaches a helper object to each thumb. Each helper finds the parent Canvas and
 * captures rotation data when a drag starts, then applies each drag delta to the control's
 * Canvas.Left/Top, Width/Height or RotateTransform angle. Every drag handler reads the vmTekIcerik
 * from DataContext and does nothing while it is null or while IsPositionAndRotationLocked is set,
 * which the menu's lock entry toggles.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using System.Xml.Linq;
using static Obnero.Helper_AnaMenu;
using static Obnero.Ortak.OrtElz;
using static Obnero.Ortak.UzantilarOrtak;

using Is3.Converters;


namespace Is3;

public partial class bskUcKimlikTekYen : UserControl, I_IcerikGorselTutucu
{
    /// <summary>
    /// Null whenever DataContext is not a vmTekIcerik; the menu code dereferences it with ! and so
    /// assumes a model is set.
    /// </summary>
    public vmTekIcerik? modelBu => this.DataContext as vmTekIcerik;

    /// <summary>
    /// Reads and replaces the child of brdrAna; the setter casts to Control, so a value that is not
    /// a Control throws InvalidCastException.
    /// </summary>
    public object IcerikGorselHali
    {
        get
        {
            return brdrAna.Child;
        }
        set
        {
            brdrAna.Child = (Control)value;
        }
    }

    public bskUcKimlikTekYen()
    {
        InitializeComponent();

        // The helpers are not kept in fields; each stays reachable through the handlers it
        // subscribes on its thumb. One resize class serves all eight handles because it picks the
        // edges to move from the thumb's own alignment.
        new forMoveThumb(this.thumb_move, this);
        new forRotateThumb(this.thumb_rotate, this);
        new forResizeThumb(this.thumb_size_bottom, this);
        new forResizeThumb(this.thumb_size_bottomLeft, this);
        new forResizeThumb(this.thumb_size_bottomRight, this);
        new forResizeThumb(this.thumb_size_left, this);
        new forResizeThumb(this.thumb_size_right, this);
        new forResizeThumb(this.thumb_size_top, this);
        new forResizeThumb(this.thumb_size_topLeft, this);
        new forResizeThumb(this.thumb_size_topRight, this);


    }



    /// <summary>
    /// Builds the menu in a fixed order: dynamic data, static text, image pick and property
    /// editing, each added only when ReelTipIcerigin reports support for it. The lock toggle and
    /// remove entries are always appended last, and the list is then shown as a popup.
    /// </summary>
    async private void Tiklandi_TekItemMenusu(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {


        var lst = new List<ItemTek>();

        ItemTek itmBu;



        if (this.modelBu!.ReelTipIcerigin.IsData_BindingSupported)
        {
            itmBu = new ItemTek()
            {
                hat = Is3.Dil.klYazi.ToYazi(enYazilar.other_data_dynamic, false),
                FontIkonAilesi = IkonFont.FONT_AWESOME,
                FontIkonValue = IkonFont.fas_infinity,
                renkIkonun = RenkCevirici.BrBlue
            };
            lst.Add(itmBu);


            // Adds one child entry per available type under the dynamic-data entry. Each child's
            // click passes its own birTane with source Binding; foreach gives every lambda a
            // separate copy of the loop variable.
            foreach (var birTane in Desc.desc_Parca_Urunun.slujFn_verTipler_Internal())
            {
                var parca = new Desc.desc_Parca_Urunun(birTane);
                var itmNew = new ItemTek()
                {
                    hat = parca.Caption!,
                    Tag = parca,
                };

                itmNew.OnClick = (grk) =>
                {
                    vmKimlik.fnSetData_TekIcerikIcin(this, enKimlik_DataSource.Binding, birTane, validateSuccessMi: false);
                };

                itmBu.lstCocuklari.Add(itmNew);
            }

        }

     

        if (this.modelBu!.ReelTipIcerigin.IsData_StaticStringSupported)
        {
            itmBu = new ItemTek()
            {
                hat = Is3.Dil.klYazi.ToYazi(enYazilar.other_data_static, false),
                FontIkonAilesi = IkonFont.FONT_AWESOME,
                FontIkonValue = IkonFont.fas_keyboard_1,
                renkIkonun = RenkCevirici.BrBlue
            };



            itmBu.OnClick = async (grk) =>
            {

                var strDefault =
                modelBu.Data_SourceType == enKimlik_DataSource.StaticString ?
                Obnero.Ortak.Uzantilar_String.SafeString(this.modelBu.Data_PathOrValue) : OrtElz.BOSH;

                var yeniStr = await OnZalsafenPlatform.fn_PromptInput(Is3.Dil.klYazi.ToYazi(enYazilar.other_data_static, false));
                // A null result is treated as a cancelled prompt. The text is stored only when
                // ValidateData succeeds, so rejected input leaves the current data unchanged.
                if (yeniStr != null)
                {
                    var retVal = this.modelBu.ReelTipIcerigin.ValidateData(yeniStr);
                    if (retVal.IsSuccess)
                        Is3.VMler.vmKimlik.fnSetData_TekIcerikIcin(this, enKimlik_DataSource.StaticString, yeniStr, validateSuccessMi: false);
                }



            };

            lst.Add(itmBu);



        }

        if (this.modelBu!.ReelTipIcerigin.IsData_StaticByteArraySupported)
        {
            itmBu = new ItemTek()
            {
                hat = Is3.Dil.klYazi.ToYazi(enYazilar.priceLabel_ui_image, false),
                FontIkonAilesi = IkonFont.FONT_AWESOME,
                FontIkonValue = IkonFont.fas_folder_open,
                renkIkonun = RenkCevirici.BrBlue
            };

            itmBu.OnClick = (grk) =>
            {
                // Hands the whole image-picking step to the content type, passing this control to
                // it.
                this.modelBu!.ReelTipIcerigin.TiklandiResimSec(this);
            };

            lst.Add(itmBu);

        }
        if (this.modelBu.ReelTipIcerigin.IsEditPropertiesSupported)
        {
            itmBu = new ItemTek()
            {
                hat = Is3.Dil.klYazi.ToYazi(enYazilar.priceLabel_ui_settings, false),
                FontIkonAilesi = IkonFont.FONT_ENTYPO,
                FontIkonValue = IkonFont.ep_tools,
                renkIkonun = RenkCevirici.BrBlue
            };


            itmBu.OnClick = async(grk) =>
            {
                var strSonuc = await modelBu.ReelTipIcerigin.do_edit_properties(this);
                // Only a result that, after SafeString, differs from OrtElz.BOSH replaces
                // ayarlarJson; anything else keeps the existing settings.
                if (Uzantilar_String.SafeString(strSonuc) !=OrtElz.BOSH)
                {

                    this.modelBu.ayarlarJson = strSonuc;
                   
                }

            };

            lst.Add(itmBu);

        }

        itmBu = new ItemTek()
        {
            hat = Is3.Dil.klYazi.ToYazi(enYazilar.priceLabel_ui_lockUnlockPlacementSizeRotation, false),
            FontIkonAilesi = IkonFont.FONT_AWESOME,
            FontIkonValue = IkonFont.fas_lock,
            renkIkonun = RenkCevirici.BrGreen
        };


        itmBu.OnClick = (grk) =>
       {
           // Flipping this flag takes effect on the next drag event, because each thumb handler
           // checks it at DragStarted and again at every DragDelta.
           this.modelBu.IsPositionAndRotationLocked = !this.modelBu.IsPositionAndRotationLocked;
      

       };


        lst.Add(itmBu);

        itmBu = new ItemTek()
        {
            hat = Is3.Dil.klYazi.ToYazi(enYazilar.priceLabel_ui_actionRemoveDelete, false),
            FontIkonAilesi = IkonFont.FONT_ENTYPO,
            FontIkonValue = IkonFont.ep_circle_with_cross,
              renkIkonun = RenkCevirici.BrRed
        };


        itmBu.OnClick = async (grk) =>
        {
            // Detaching from the parent runs through InvokeOnMainThread, so the visual tree is
            // only changed on the UI thread.
            await OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                this.modelBu!.Baba!._Cocuk_Ayir(this);
            });

        };


        lst.Add(itmBu);

        await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(lst);
    }





    /// <summary>
    /// Rotates the control about its render-transform origin by the signed angle the pointer has
    /// swept around that pivot since the drag began, added to the angle the control had at the
    /// start.
    /// </summary>
    public class forRotateThumb
    {


        private Avalonia.Media.RotateTransform? rotateTransform;
        private double initialAngle;
        /// <summary>
        /// Vector from the pivot to the press point in canvas coordinates; each later pointer
        /// vector is measured against it.
        /// </summary>
        private Avalonia.Vector startVector;
        private Avalonia.Point pressPoint;

        private Avalonia.Point centerPoint;
        private Avalonia.Controls.Canvas? kanvaBaba;




        bskUcKimlikTekYen tekKimlikBaba;
        private Thumb thumbOzi;

        private vmTekIcerik? modelBu => (tekKimlikBaba.DataContext as vmTekIcerik);




        public forRotateThumb(Thumb bunu, bskUcKimlikTekYen parent)
        {
            this.thumbOzi = bunu;
            this.tekKimlikBaba = parent;
            this.thumbOzi.DragDelta +=RotateThumb_DragDelta;
            this.thumbOzi.DragStarted+= RotateThumb_DragStarted;
        }

        private void RotateThumb_DragStarted(object? sender, Avalonia.Input.VectorEventArgs e)
        {
            if (kanvaBaba == null)
            {
                // The Canvas is looked up on the first drag and cached. When none is found, every
                // drag is ignored.
                kanvaBaba = OrtElz.FindParentOfType<Avalonia.Controls.Canvas>(this.tekKimlikBaba);

            }
            if (kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                return;


            // Starting a rotation also makes this item the parent's selected item.
            modelBu.Baba!.seciliTekIcerik = (this.tekKimlikBaba.DataContext).fnConvertTo<vmTekIcerik>();


            var container = tekKimlikBaba;




            var transformOrigin = container.RenderTransformOrigin.Point;
            // Pivot in canvas coordinates. For a 200x100 control with origin (0.5, 0.5), the local
            // point (100, 50) is translated into the canvas.
            centerPoint = container.TranslatePoint(
                new Avalonia.Point(container.Width * transformOrigin.X, container.Height * transformOrigin.Y), kanvaBaba)!.Value;

            // At DragStarted the thumb reports the press position in its own coordinates. It is
            // kept so that pressPoint + e.Vector in DragDelta gives the current pointer position.
            pressPoint = (Avalonia.Point)e.Vector;
            startVector = (Avalonia.Vector)(thumbOzi.TranslatePoint(pressPoint, kanvaBaba)!.Value - centerPoint);

            // Requires RenderTransform to be a RotateTransform; any other transform makes the !
            // dereference throw. The starting angle is read after CenterX/CenterY are reset.
            this.rotateTransform = container.RenderTransform as Avalonia.Media.RotateTransform;
            this.rotateTransform!.CenterX = 0.5;
            this.rotateTransform.CenterY = 0.5;
            initialAngle = rotateTransform.Angle;




        }

        private void RotateThumb_DragDelta(object? sender, Avalonia.Input.VectorEventArgs e)
        {
            if (this.kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                return;

            var container =tekKimlikBaba;


            // Translating through the thumb includes the rotation already applied, so the current
            // vector and the start vector share the canvas frame.
            var mousePoint = thumbOzi.TranslatePoint(pressPoint + e.Vector, kanvaBaba)!.Value;
            var currentVector = (Avalonia.Vector)(mousePoint - centerPoint);
            var angle = AngleBetween(startVector, currentVector);

            // Rounded to whole degrees. Example: start vector (100, 0) and current vector (0, 100)
            // give 90, so an initial angle of 10 becomes 100.
            this.rotateTransform!.Angle = initialAngle + Math.Round(angle, 0);
            container.InvalidateMeasure();


        }

        private double AngleBetween(Avalonia.Vector vector1, Avalonia.Vector vector2)
        {
            // Dot holds the 2D cross product and Det the dot product. Atan2(cross, dot) returns
            // the signed angle from vector1 to vector2 in (-180, 180], converted to degrees.
            var Dot = vector1.X * vector2.Y - vector2.X * vector1.Y;
            var Det = vector1.X * vector2.X + vector1.Y * vector2.Y;

            return Math.Atan2(Dot, Det) * (180 / Math.PI);
        }
    }

    /// <summary>
    /// Resizes from the edge or corner named by the thumb's alignment: Top/Bottom change Height and
    /// Left/Right change Width. A corner thumb runs both switches, and any other alignment leaves
    /// that axis unchanged.
    /// </summary>
    public class forResizeThumb
    {

        private Avalonia.Media.RotateTransform? rotateTransform;
        private double angle;
        private Avalonia.Point transformOrigin;
        private Avalonia.Controls.Canvas? kanvaBaba;




        bskUcKimlikTekYen tekKimlikBaba;
        private Thumb thumbOzi;

        private vmTekIcerik? modelBu => (tekKimlikBaba.DataContext as vmTekIcerik);

        public forResizeThumb(Thumb bunu, bskUcKimlikTekYen parent)
        {
            this.thumbOzi = bunu;
            this.tekKimlikBaba = parent;
            this.thumbOzi.DragStarted +=ResizeThumb_DragStarted;
            this.thumbOzi.DragDelta +=ResizeThumb_DragDelta;
        }

        private void ResizeThumb_DragStarted(object? sender, Avalonia.Input.VectorEventArgs e)
        {
            if (kanvaBaba == null)
            {
                kanvaBaba = OrtElz.FindParentOfType<Avalonia.Controls.Canvas>(this.tekKimlikBaba);

            }
            if (kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                return;





            var container = this.tekKimlikBaba;

            this.transformOrigin = container.RenderTransformOrigin.Point;
            this.rotateTransform = container.RenderTransform as Avalonia.Media.RotateTransform;

            if (rotateTransform != null)
            {
                // Stored in radians for the Math.Sin/Math.Cos calls in DragDelta; without a
                // RotateTransform the control is treated as unrotated.
                this.angle = rotateTransform.Angle * Math.PI / 180; // Convert degrees to radians
            }
            else
            {
                this.angle = 0;
            }
        }
        private void ResizeThumb_DragDelta(object? sender, Avalonia.Input.VectorEventArgs e)
        {

            if (kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                return;


            var container = this.tekKimlikBaba;

            switch (this.thumbOzi.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    // A positive Y drag moves the top edge down and shrinks the control. Math.Min
                    // caps the shrink so Height stops at MinHeight: with Height 100, MinHeight 20
                    // and a drag of 90, the delta is 80 and Height ends at 20. Growing by dragging
                    // up is not capped.
                    var deltaHeightTop = Math.Min(e.Vector.Y, container.Height - container.MinHeight);
                    // Moves Top/Left along the rotated vertical axis and corrects for the pivot
                    // shifting as Height changes. At angle 0, Top rises by the delta and Left is
                    // unchanged, so the bottom edge stays put.
                    Avalonia.Controls.Canvas.SetTop(container, Avalonia.Controls.Canvas.GetTop(container) + deltaHeightTop * Math.Cos(-angle) + transformOrigin.Y * deltaHeightTop * (1 - Math.Cos(-angle)));
                    Avalonia.Controls.Canvas.SetLeft(container, Avalonia.Controls.Canvas.GetLeft(container) + deltaHeightTop * Math.Sin(-angle) - transformOrigin.Y * deltaHeightTop * Math.Sin(-angle));
                    container.Height -= deltaHeightTop;


                    break;
                case VerticalAlignment.Bottom:
                    // The sign is flipped, so dragging the bottom edge down by 30 gives -30 and
                    // Height grows by 30. At angle 0 both offset terms are zero and only Height
                    // changes.
                    var deltaHeightBottom = Math.Min(-e.Vector.Y, container.Height - container.MinHeight);
                    Avalonia.Controls.Canvas.SetTop(container, Avalonia.Controls.Canvas.GetTop(container) + transformOrigin.Y * deltaHeightBottom * (1 - Math.Cos(-angle)));
                    Avalonia.Controls.Canvas.SetLeft(container, Avalonia.Controls.Canvas.GetLeft(container) - deltaHeightBottom * transformOrigin.Y * Math.Sin(-angle));
                    container.Height -= deltaHeightBottom;


                    break;
            }

            switch (this.thumbOzi.HorizontalAlignment)
            {

                case HorizontalAlignment.Left:
                    // The same as Top, but along the horizontal axis using +angle: at angle 0,
                    // Left rises by the delta and Width falls by it, so the right edge stays in
                    // place.
                    var deltaWidthLeft = Math.Min(e.Vector.X, container.Width - container.MinWidth);
                    Avalonia.Controls.Canvas.SetTop(container, Avalonia.Controls.Canvas.GetTop(container) + deltaWidthLeft * Math.Sin(angle) - transformOrigin.X * deltaWidthLeft * Math.Sin(angle));
                    Avalonia.Controls.Canvas.SetLeft(container, Avalonia.Controls.Canvas.GetLeft(container) + deltaWidthLeft * Math.Cos(angle) + transformOrigin.X * deltaWidthLeft * (1 - Math.Cos(angle)));
                    container.Width -= deltaWidthLeft; // horizontal component
                    break;
                case HorizontalAlignment.Right:
                    // Dragging right by 30 gives -30 and Width grows by 30. The Top/Left
                    // corrections are non-zero only when the control is rotated.
                    var deltaWidthRight = Math.Min(-e.Vector.X, container.Width - container.MinWidth);
                    Avalonia.Controls.Canvas.SetTop(container, Avalonia.Controls.Canvas.GetTop(container) - transformOrigin.X * deltaWidthRight * Math.Sin(angle));
                    Avalonia.Controls.Canvas.SetLeft(container, Avalonia.Controls.Canvas.GetLeft(container) + deltaWidthRight * transformOrigin.X * (1 - Math.Cos(angle)));
                    container.Width -= deltaWidthRight; // horizontal component
                    break;
            }
            // Reached only after a resize has been applied; early returns leave the event
            // unhandled.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Moves the control on the Canvas by the drag vector. The thumb sits inside the rotated
    /// control, so its vector is rotated back into canvas axes before it is added to Left/Top.
    /// </summary>
    public class forMoveThumb
    {

        private Avalonia.Media.RotateTransform? rotateTransform;
        private double angle;
        private Avalonia.Point transformOrigin;
        private Avalonia.Controls.Canvas? kanvaBaba;




        bskUcKimlikTekYen tekKimlikBaba;
        private Thumb thumbOzi;

        private vmTekIcerik? modelBu => (tekKimlikBaba.DataContext as vmTekIcerik);

        public forMoveThumb(Thumb bunu, bskUcKimlikTekYen parent)
        {
            this.thumbOzi = bunu;
            this.tekKimlikBaba = parent;
            this.thumbOzi.DragStarted+= (s, e) =>
            {

                if (this.kanvaBaba == null)
                {

                    kanvaBaba = OrtElz.FindParentOfType<Avalonia.Controls.Canvas>(this.tekKimlikBaba);

                }
                if (kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                    return;

                // Starting a move also makes this item the parent's selected item.
                modelBu.Baba!.seciliTekIcerik = (this.tekKimlikBaba.DataContext).fnConvertTo<vmTekIcerik>();

                this.transformOrigin = tekKimlikBaba.RenderTransformOrigin.Point;
                this.rotateTransform = this.tekKimlikBaba.RenderTransform as Avalonia.Media.RotateTransform;

                if (rotateTransform != null)
                {
                    this.angle = rotateTransform.Angle * Math.PI / 180; // Convert degrees to radians
                }
                else
                {
                    this.angle = 0;
                }




            };


            this.thumbOzi.DragDelta +=(s, e) =>
            {
                if (kanvaBaba == null || modelBu == null || modelBu.IsPositionAndRotationLocked)
                    return;

                Avalonia.Point deltaRotated = new Avalonia.Point(e.Vector.X, e.Vector.Y);
                // Example: at 90 degrees (pi/2), a thumb drag of (10, 0) becomes (0, 10), moving
                // the control 10 down on the canvas.
                if (angle != 0)
                    deltaRotated = RotateVector2d(e.Vector.X, e.Vector.Y, angle);






                var bskBu = this.tekKimlikBaba;
                double curLeft = Avalonia.Controls.Canvas.GetLeft(bskBu);
                double curTop = Avalonia.Controls.Canvas.GetTop(bskBu);
                // An unset Canvas.Left/Top reads as NaN. It is treated as 0 so the first move
                // gives a real position.
                if (double.IsNaN(curLeft))
                {
                    curLeft = 0;
                }
                if (double.IsNaN(curTop))
                {
                    curTop = 0;
                }

                double newLeft = curLeft + deltaRotated.X;
                double newTop = curTop + deltaRotated.Y;

                Avalonia.Controls.Canvas.SetLeft(bskBu, newLeft);
                Avalonia.Controls.Canvas.SetTop(bskBu, newTop);


            };
        }
        /// <summary>
        /// Standard 2D rotation of (x0, y0) by rad radians, counter-clockwise in math axes.
        /// </summary>
        private static Avalonia.Point RotateVector2d(double x0, double y0, double rad)
        {
            return new Avalonia.Point(x0 * Math.Cos(rad) - y0 * Math.Sin(rad), x0 * Math.Sin(rad) + y0 * Math.Cos(rad));
        }

    }




}
