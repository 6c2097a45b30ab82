/*
 * Top toolbar of scenario file actions: the constructor sizes the bar to its background sprite and
 * lays out six image buttons, each with a localized label to its right. The bar implements
 * IButtonEvent and is passed to every button it creates, so button callbacks arrive here carrying
 * the button id. Clicked turns that id into one of the six public events, and Selected switches
 * off the toggle of every other button. DrawThis paints the background before the children, so
 * buttons and labels sit on top of it.
 */
using System;

using GarraLia.Content;
using fenrirex;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    internal class FileOptionBarControl : ContainerControl, IButtonEvent
    {
        #region Events
        public event EventHandler<EventArgs> OnNewScenarioClicked;
        public event EventHandler<EventArgs> OnLoadClicked;
        public event EventHandler<EventArgs> OnSaveClicked;
        public event EventHandler<EventArgs> OnPublishClicked;
        public event EventHandler<EventArgs> OnConfigureClicked;
        public event EventHandler<EventArgs> OnPlayClicked;

        #endregion

        #region Members

        /// <summary>
        /// Null when the sprite is missing; then Size is not assigned in the constructor and
        /// DrawThis draws no background.
        /// </summary>
        private Sprite _background;

        #endregion

        #region Constructor

        public FileOptionBarControl(string id)
            : base(id)
        {

            _background = ContentMgr.GetSprite("fileoptions_bar");
            if (_background != null)
                Size = new Vector2(_background.RealWidth, _background.RealHeight);

            // Add buttons
            CreateButton("btn_new", "btn_new", Locale.Get("fileoption.new"), 8, 8);
            // X values are fixed pixel offsets inside the bar, all on the same row at y = 8. Each
            // id doubles as the sprite name and is the exact string Clicked matches on.
            CreateButton("btn_load", "btn_load" , Locale.Get("fileoption.load"), 85, 8);
            CreateButton("btn_save", "btn_save", Locale.Get("fileoption.save"), 170, 8);
            CreateButton("btn_publish", "btn_publish", Locale.Get("fileoption.publish"), 280, 8);
            CreateButton("btn_configure", "btn_configure", Locale.Get("fileoption.settings"), 420, 8);
            CreateButton("btn_play", "btn_play", Locale.Get("fileoption.play"), 550, 8);

        }
        #endregion

        #region Methods


        public override void DrawThis()
        {
            Vector2 absPos = GetScreenPosition();

            // Draw background
            if (_background != null)
                Rendering.RenderContext.GetContext().DrawImage(_background,
                    absPos.X, absPos.Y);

            // Draw children
            base.DrawThis();

        }

        /// <summary>
        /// Adds a button at (x, y) and a label whose left edge starts at the button's right edge
        /// and whose vertical center matches the button's. For a 40-high button and a 20-high
        /// label, the label's top sits 40/2 - 20/2 = 10 below the button's top.
        /// </summary>
        private void CreateButton(string id, string sprite, string text, float x, float y)
        {
            // Add button
            ButtonControl button = new ButtonControl(id, sprite, this, HorizontalAlignment.None, VerticalAlignment.None);
            button.Position = new Vector2(x, y);
            AddChild(button);

            // The "_lbl" suffix keeps label ids distinct from the button ids that Clicked compares
            // against.
            LabelControl label = new LabelControl(id+"_lbl", text, HorizontalAlignment.None, VerticalAlignment.None);
            label.Position = button.Position;
            label.Position.X += button.Size.X;
            label.Position.Y += (button.Size.Y / 2) - (label.Size.Y / 2);
            AddChild(label);
        }

        #endregion

        #region IButtonEvent Members

        /// <summary>
        /// Only the first matching branch runs. An event with no subscribers is skipped, and an
        /// unknown id does nothing.
        /// </summary>
        public void Clicked(string buttonId)
        {
            if (buttonId == "btn_new" && OnNewScenarioClicked != null)
                OnNewScenarioClicked(this, EventArgs.Empty);
            else if (buttonId == "btn_load" && OnLoadClicked != null)
                OnLoadClicked(this, EventArgs.Empty);
            else if (buttonId == "btn_save" && OnSaveClicked != null)
                OnSaveClicked(this, EventArgs.Empty);
            else if (buttonId == "btn_publish" && OnPublishClicked != null)
                OnPublishClicked(this, EventArgs.Empty);
            else if (buttonId == "btn_configure" && OnConfigureClicked != null)
                OnConfigureClicked(this, EventArgs.Empty);
            else if (buttonId == "btn_play" && OnPlayClicked != null)
                OnPlayClicked(this, EventArgs.Empty);
        }

        public void Selected(string buttonId)
        {
            // Gives radio-like behaviour: any other button whose toggle is on is switched off.
            // Labels yield null from the as-cast and are skipped.
            foreach (BaseControl c in Childrens)
            {
                ButtonControl btn = (c as ButtonControl);

                if (btn != null && btn.Id != buttonId && btn.ToggleState)
                    btn.ToggleState = false;
            }
        }

        public void Deselected(string buttonId)
        {
        }

        #endregion

        /// <summary>
        /// Does nothing, so the bar keeps the size the constructor took from the background sprite.
        /// </summary>
        protected override void UpdateSize()
        {
        }
    }
}
