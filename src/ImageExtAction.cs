/*
 * Reads the image window's settings after the base action's own, loads the named background image
 * from the resource manager, and later copies that image once into a PBitmap built for a given
 * device context. SetSetting must run before SetupImage, because SetupImage only works from the
 * image SetSetting loaded.
 */
using MelviRix.Graph.Core;
using System;
using System.Collections.Generic;
using MelviRix.Platform;
using System.Drawing;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// 图像窗专用扩展动作信息
    /// </summary>
    public class ImageExtAction : GraphExtAction
    {
        /// <summary>
        /// 背景因子图像
        /// </summary>
        public String BasePictName { get; set; } = "Picture.png";
        /// <summary>
        /// 图像处理方式
        /// </summary>
        public ImageConfigs ImageConfig { get; set; } = ImageConfigs.Stretch;
        /// <summary>
        /// 背景色
        /// </summary>
        public PColor BackColor { get; set; } = PColor.White;
        /// <summary>
        /// 活动位图
        /// </summary>
        public PBitmap bitmap;
        /// <summary>
        /// 图像
        /// </summary>
        public Image image;

        /// <summary>
        /// ImageExtAction构造函数
        /// </summary>
        public ImageExtAction() : base()
        {

        }

        /// <summary>
        /// 读入ImageExtAction设置参数
        /// </summary>
        /// <param name="setting">对象设置段落</param>
        /// <param name="resMgr">资源管理器</param>
        /// <param name="eventMgr">事件管理器</param>
        public override void SetSetting(List<String> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Base settings are read first, then the image-specific keys from the same setting
            // paragraph.
            base.SetSetting(setting, resMgr, eventMgr);
            this.BasePictName = (String)ParamHelper.GetParamValue(setting, "BasePictName", typeof(String));     // 背景因子图像
            this.ImageConfig = (ImageConfigs)ParamHelper.GetParamValue(setting, "ImageConfig", typeof(ImageConfigs));   // 图像处理方式
            // The background colour is read from the key "BgColorDef", not from a key named after
            // the property.
            this.BackColor = (PColor)ParamHelper.GetParamValue(setting, "BgColorDef", typeof(PColor));  // 背景色
            // An empty picture name leaves image null, so SetupImage later creates no bitmap.
            if (this.BasePictName.Length > 0)
            {
                this.image = resMgr.GetImage(this.BasePictName);
            }
            else
            {
                this.image = null;
            }
        }

        /// <summary>
        /// 准备图片
        /// </summary>
        public void SetupImage(Object dc)
        {
            // The bitmap is built only once; later calls keep the first bitmap even if image has
            // since changed.
            if (this.bitmap == null)
            {
                if (image != null)
                {
                    this.bitmap = new PBitmap(dc, image.Width, image.Height);
                    // The image is drawn at the origin through DC() between GetDC and ReleaseDC,
                    // so the bitmap matches the image's size.
                    this.bitmap.GetDC();
                    ((Graphics)this.bitmap.DC()).DrawImage(image, new Point(0, 0));
                    this.bitmap.ReleaseDC();
                }
            }
        }
    }
}
