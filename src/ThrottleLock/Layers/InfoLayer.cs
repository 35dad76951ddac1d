/*
 * Shows a lock-screen overlay: a quick downward drag slides in a card, and quick horizontal drags
 * swap between cards. There are five cards, one per Info notification source. A Notifications list
 * holds them and tracks the selected card, skipping any whose notification is not Visible.
 * Mouse-down records where and when a press starts. Mouse-up sorts the gesture by how far the
 * pointer moved compared with the lock bounds. OnMove pins every card to the layer's position, and
 * painting is passed on to the cards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ThrottleLock.Layers.movements;
using ThrottleConfig;

namespace ThrottleLock.Layers {
    class InfoLayer : AbsLayer {

        /// <summary>
        /// The order of the Add calls in the constructor sets the cycling order used by SelectNext
        /// and SelectPrev.
        /// </summary>
        private Notifications Notifs = new Notifications();

        public InfoLayer(Form1 parent) {
            Parent = parent;
            // The size comes from the background image scaled by VGAMulti; if the image fails to
            // load, Width and Height keep their defaults.
            Png backgroud = Parent.loadImage("InfoLayerBack.png",true);
            if (backgroud != null) {
                Width = (int)(backgroud.Width * Form1.VGAMulti);
                Height =  (int)(backgroud.Height * Form1.VGAMulti);
            }
            // These handlers are attached to the parent form, so they see every press on the form,
            // not only presses inside this layer.
            Parent.MouseDown += new MouseEventHandler(Parent_MouseDown);
            Parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
            Notifs.Add(new NotificationLayer(Parent,new Info.NextAppointment(Parent)));
            Notifs.Add(new NotificationLayer(Parent,new Info.MissedCalls(Parent)));
            Notifs.Add(new NotificationLayer(Parent,new Info.Tasks(Parent)));
            Notifs.Add(new NotificationLayer(Parent,new Info.SMS(Parent)));
            Notifs.Add(new NotificationLayer(Parent,new Info.Mail(Parent)));
        }

        /// <summary>
        /// The press position and the press tick count are saved by Parent_MouseDown and read by
        /// Parent_MouseUp.
        /// </summary>
        Point init;
        long initTime=0;

        void Parent_MouseUp(object sender, MouseEventArgs e) {
            // A gesture counts only when it is released within 2000 ms of the recorded press.
            if (Environment.TickCount - initTime < 2000) {
                if (!Visible) {
                    // While hidden, a downward drag longer than 30% of the lock height opens the
                    // layer; with a height of 640 the drag must exceed 192 px.
                    if (e.Y - init.Y > (0.3 * Parent.GetLockBounds().Height)) {
                        foreach (NotificationLayer Notification in Notifs) {
                            // Only the selected card stays visible, so the other cards, which
                            // OnMove keeps at the same spot, are not drawn.
                            Notification.Visible = Notification == Notifs.Selected;
                        }
                        // The layer starts just above the top edge and slides to the vertical
                        // centre; with a lock height of 640 and a height of 200 the target Y is
                        // 220.
                        Y = -Height;
                        Visible = true;
                        GoToMovement goDown = new GoToMovement(this);
                        goDown.TargetX = X;
                        goDown.TargetY = (Parent.GetLockBounds().Height - Height) / 2;
                        goDown.Start();
                    }
                } else {
                    // A rightward drag longer than 30% of the lock width advances to the next
                    // visible card.
                    if (e.X - init.X > (0.3 * Parent.GetLockBounds().Width)) {
                        NotificationLayer oldNotification = Notifs.Selected;
                        Notifs.SelectNext();
                        NotificationLayer newNotification = Notifs.Selected;
                        newNotification.Visible = true;
                        // When only one card is visible the selection wraps back to it, so nothing
                        // is animated.
                        if (newNotification == oldNotification) return;
                        GoToMovement oldGow = new GoToMovement(oldNotification);
                        oldGow.TargetY = newNotification.Y;
                        // Using the larger of width and height moves the old card fully off screen
                        // in either orientation.
                        oldGow.TargetX = Math.Max(Parent.GetLockBounds().Width, Parent.GetLockBounds().Height);
                        oldGow.Start();
                        // When the outgoing card's movement ends, gtm_Stoped hides it.
                        oldGow.Stoped += new Movement.MovementTickEvent(gtm_Stoped);
                        // The incoming card enters from just past the left edge and comes to rest
                        // at the layer's X.
                        newNotification.X = -newNotification.Width;
                        GoToMovement newGow = new GoToMovement(newNotification);
                        newGow.TargetY = newNotification.Y;
                        newGow.TargetX = X;
                        newGow.Start();
                        return;
                    }
                    // This mirrors the rightward case: the old card leaves to the left and the
                    // previous card comes in from the right.
                    if (e.X - init.X < -(0.3 * Parent.GetLockBounds().Width)) {
                        NotificationLayer oldNotification = Notifs.Selected;
                        Notifs.SelectPrev();
                        NotificationLayer newNotification = Notifs.Selected;
                        newNotification.Visible = true;
                        if (newNotification == oldNotification) return;
                        GoToMovement oldGow = new GoToMovement(oldNotification);
                        oldGow.TargetY = newNotification.Y;
                        oldGow.TargetX = -newNotification.Width;
                        oldGow.Start();
                        oldGow.Stoped += new Movement.MovementTickEvent(gtm_Stoped);
                        newNotification.X = Math.Max(Parent.GetLockBounds().Width, Parent.GetLockBounds().Height);
                        GoToMovement newGow = new GoToMovement(newNotification);
                        newGow.TargetY = newNotification.Y;
                        newGow.TargetX = X;
                        newGow.Start();
                        return;
                    }

                }

            }
        }

        /// <summary>
        /// Movements end here, hiding whatever object was moved.
        /// </summary>
        void gtm_Stoped(Movement Sender) {
            Sender.MovingObject.Visible = false;
        }

        void Parent_MouseDown(object sender, MouseEventArgs e) {
            // A press below the top margin plus the header hides the layer and resets initTime;
            // only presses in the top band are tracked as gestures.
            if (e.Y > Parent.topmargin + Parent.header) {
                Visible = false;
                initTime = 0;
                return;
            }
            initTime = Environment.TickCount;
            init = new Point(e.X, e.Y);
        }

        public override void Paint(Graphics g) {
            if (Visible) {
                foreach (NotificationLayer Notification in Notifs) Notification.Paint(g);
            }
        }

        public override void PaintBackground(Graphics g) {
            if (Visible) {
                foreach (NotificationLayer Notification in Notifs) Notification.PaintBackground(g);
            }
        }

        /// <summary>
        /// This overwrites the card positions set by swipes whenever the layer itself moves, for
        /// example during the slide-down.
        /// </summary>
        public override void OnMove() {
            foreach (NotificationLayer Notification in Notifs) {
                Notification.X = X;
                Notification.Y = Y;
            }
        }

        public override bool Visible {
            get {
                // The layer reports itself as hidden whenever no notification is visible, even if
                // base.Visible is set.
                return base.Visible&&Notifs.Selected!=null;
            }
            set {
                // base.Visible is written only when the new value differs from the stored one.
                if (value!=base.Visible) {
                    if (value) {
                        base.Visible = value;
                    } else {
                        base.Visible = value;
                    }
                }
            }
        }

        public override void Dispose() {
            foreach (NotificationLayer Notification in Notifs) Notification.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// A single card that draws one Info.Notification over the shared background image.
        /// </summary>
        class NotificationLayer : AbsLayer {

            internal Info.Notification notification;

            public NotificationLayer(Form1 parent,Info.Notification notification) {
                Parent = parent;
                this.notification = notification;
                Png backgroud = Parent.loadImage("InfoLayerBack.png",true);
                if (backgroud != null) {
                    Width = (int)(backgroud.Width * Form1.VGAMulti);
                    Height = (int)(backgroud.Height * Form1.VGAMulti);
                }
            }

            public override void Paint(Graphics g) {
                if (!Visible) return;
                int X = this.X;
                int Y = this.Y;

                // With the G-sensor 3D effect on, the card shifts by minus half of backoffset,
                // while its shadow shifts by plus half, so the two separate by the full offset.
                if (Parent.GSensor3DEnabled) {
                    X -= Parent.backoffset.X / 2;
                    Y -= Parent.backoffset.Y / 2;
                }

                Png back = Parent.loadImage("InfoLayerBack.png",true);

                // Nothing is drawn, not even the background, unless the wrapped notification is
                // itself Visible.
                if (back != null && notification != null && notification.Visible) {
                    Parent.drawImage(back, X, Y, g);

                    // Margins and padding come from Config in base units and are scaled by
                    // VGAMulti; the defaults are 1, 25, 5 and 15.
                    int marginTop = (int)(Config.GetInt("Info.Tittle.Margin.Top", 1) * Form1.VGAMulti);
                    int contentMarginTop = (int)(Config.GetInt("Info.Content.Margin.Top", 25) * Form1.VGAMulti);
                    int contentPadding = (int)(Config.GetInt("Info.Content.Padding", 5) * Form1.VGAMulti);
                    int contentMarginBottom = (int)(Config.GetInt("Info.Content.Margin.Bottom", 15) * Form1.VGAMulti);
                    StringFormat sf=new StringFormat();
                    sf.Alignment=StringAlignment.Center;
                    sf.LineAlignment=StringAlignment.Near;

                    Png icon=notification.Icon;
                    if (icon!=null) {
                        // The icon is centred; with a width of 200, a 32 px icon and a VGAMulti of
                        // 2, it is offset by (200-64)/2 = 68.
                        Parent.drawImage(icon,X+(int)((this.Width-icon.Width*Form1.VGAMulti)/2),Y+(int)((this.Height-icon.Height*Form1.VGAMulti)/2),g);
                    }


                    g.DrawString(notification.Tittle, Config.GetFont("Info.Tittle.Font", "13,false"), Config.GetBrush("Info.Tittle.Color", Color.FromArgb(200, 200, 200)), Parent.newRectangleF(X, Y + marginTop, Width, Height), sf);
                    // The body box is inset by the padding on both sides and runs from
                    // contentMarginTop down to contentMarginBottom above the bottom edge.
                    g.DrawString(notification.Body, Config.GetFont("Info.Content.Font", "11,false"), Config.GetBrush("Info.Content.Color", Color.FromArgb(60, 60, 60)), Parent.newRectangleF(X + contentPadding, Y + contentMarginTop, Width - 2 * contentPadding, Height - contentMarginTop - contentMarginBottom),sf);
                }
                return;
            }

            public override void PaintBackground(Graphics g) {
                if (!Visible) return;
                if (Parent.GSensor3DEnabled) {
                    int X = this.X + Parent.backoffset.X / 2;
                    int Y = this.Y + Parent.backoffset.Y / 2;
                    // The shadow is drawn only when the 3D effect is on.
                    Png shadow = Parent.loadImage("InfoLayerShadow.png",true);
                    if (shadow != null) {
                        Parent.drawImage(shadow, X, Y, g);
                    }
                }

                return;
            }

            /// <summary>
            /// Disposing a card also disposes the notification it wraps.
            /// </summary>
            public override void Dispose() {
                notification.Dispose();
                base.Dispose();
            }
        }

        /// <summary>
        /// A list of cards with a selection cursor; each notification's visibility is checked
        /// whenever the selection is read.
        /// </summary>
        class Notifications : List<NotificationLayer> {
            NotificationLayer SelectedNotification;

            public NotificationLayer Selected {
                get {
                    return GetSelectedNotification();
                }
            }

            NotificationLayer GetSelectedNotification() {
                // The current card is kept while its notification is visible. If it has become
                // hidden, selection advances through iSelectNext. If nothing is selected, the
                // first visible card is chosen. The result is null when none is visible.
                if (SelectedNotification != null && SelectedNotification.notification.Visible) return SelectedNotification;
                if (SelectedNotification != null) return SelectedNotification = iSelectNext();
                foreach (NotificationLayer notification in this) {
                    if (notification.notification.Visible) {
                        SelectedNotification = notification;
                        return notification;
                    }
                }
                return null;
            }

            public NotificationLayer SelectNext() {
                if (SelectedNotification == null) return GetSelectedNotification();
                SelectedNotification = iSelectNext();
                return SelectedNotification;
            }

            /// <summary>
            /// Scans forward from the current index for a visible card. It returns a match without
            /// storing it; callers assign the result. If none follows, it clears the selection and
            /// wraps to the first visible card, which may be the current one.
            /// </summary>
            public NotificationLayer iSelectNext() {
                if (SelectedNotification == null) return null;
                int index = IndexOf(SelectedNotification);
                for (int i = index + 1; i < Count; i++) {
                    if (this[i].notification.Visible) return this[i];
                }
                SelectedNotification = null;
                return GetSelectedNotification();
            }

            public NotificationLayer SelectPrev() {
                if (SelectedNotification == null) return GetSelectedNotification();
                int index = IndexOf(SelectedNotification);
                // Scans backward to index 0, then wraps from the end down to the current index
                // inclusive, so a lone visible card selects itself. If nothing is visible it
                // returns null and leaves SelectedNotification unchanged.
                for (int i = index - 1; i >= 0; i--) {
                    if (this[i].notification.Visible) {
                        SelectedNotification = this[i];
                        return SelectedNotification;
                    }
                }
                for (int i = Count - 1; i >= index; i--) {
                    if (this[i].notification.Visible) {
                        SelectedNotification = this[i];
                        return SelectedNotification;
                    }
                }
                return null;
            }
        }
    }
}
