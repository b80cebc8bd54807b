// Stand-in for Caliburn.Micro written for this project: conductors with one active item, with a collection and one active, or all active.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    /// <summary>
    /// Holds one item at a time: activating another closes the current one.
    /// </summary>
    public class Conductor<T> : ConductorBaseWithActiveItem<T> where T : class
    {
        public override void ActivateItem(T item)
        {
            if (item != null && item.Equals(ActiveItem))
            {
                // In this stub, re-activating the current item raises no notification, unlike
                // Caliburn.Micro, which also reports the activation as processed through its
                // ActivationProcessed event.
                if (IsActive)
                    ScreenExtensions.TryActivate(item);
                return;
            }
            CanCloseAll(new[] { ActiveItem }, canClose =>
            {
                if (canClose)
                    ChangeActiveItem(item, true);
            });
        }

        public override void DeactivateItem(T item, bool close)
        {
            if (item == null || !item.Equals(ActiveItem))
                return;
            // Deactivating without closing leaves the item as ActiveItem in this stub.
            // Caliburn.Micro's Conductor<T> instead asks whether it can close and then clears
            // ActiveItem, deactivating the item without closing it.
            if (!close)
                ScreenExtensions.TryDeactivate(item, false);
            else
                CanCloseAll(new[] { item }, canClose =>
                {
                    if (canClose)
                        ChangeActiveItem(null, true);
                });
        }

        public override void CanClose(Action<bool> callback)
        {
            CanCloseAll(new[] { ActiveItem }, callback);
        }

        protected override void OnActivate()
        {
            ScreenExtensions.TryActivate(ActiveItem);
        }

        protected override void OnDeactivate(bool close)
        {
            ScreenExtensions.TryDeactivate(ActiveItem, close);
        }

        public class Collection
        {
            /// <summary>
            /// Holds many items (the tabs of a shell), one of them active.
            /// </summary>
            public class OneActive : ConductorBaseWithActiveItem<T>
            {
                public OneActive()
                {
                    Items.CollectionChanged += OnItemsChanged;
                }

                public BindableCollection<T> Items { get; } = new BindableCollection<T>();

                public override void ActivateItem(T item)
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                            ScreenExtensions.TryActivate(item);
                        return;
                    }
                    ChangeActiveItem(item, false);
                }

                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                        return;
                    if (!close)
                        ScreenExtensions.TryDeactivate(item, false);
                    else
                        CanCloseAll(new[] { item }, canClose =>
                        {
                            if (canClose)
                                CloseItemCore(item);
                        });
                }

                private void CloseItemCore(T item)
                {
                    if (item.Equals(ActiveItem))
                        ChangeActiveItem(DetermineNextItemToActivate(Items, Items.IndexOf(item)), true);
                    else
                        ScreenExtensions.TryDeactivate(item, true);
                    Items.Remove(item);
                }

                /// <summary>
                /// The item to show when the one at lastIndex goes: the one before it, or the
                /// one after it when it was the first.
                /// </summary>
                protected virtual T DetermineNextItemToActivate(IList<T> list, int lastIndex)
                {
                    if (lastIndex > 0 && lastIndex <= list.Count)
                        return list[lastIndex - 1];
                    if (lastIndex == 0 && list.Count > 1)
                        return list[1];
                    return null;
                }

                /// <summary>Adds a new item to Items; null stands for the neighbour of the active item.</summary>
                protected override T EnsureItem(T newItem)
                {
                    if (newItem == null)
                        newItem = ActiveItem == null ? null : DetermineNextItemToActivate(Items, Items.IndexOf(ActiveItem));
                    else if (!Items.Contains(newItem))
                        Items.Add(newItem);
                    return base.EnsureItem(newItem);
                }

                public override void CanClose(Action<bool> callback)
                {
                    CanCloseAll(Items.ToList(), callback);
                }

                protected override void OnActivate()
                {
                    ScreenExtensions.TryActivate(ActiveItem);
                }

                protected override void OnDeactivate(bool close)
                {
                    if (!close)
                    {
                        ScreenExtensions.TryDeactivate(ActiveItem, false);
                        return;
                    }
                    foreach (var item in Items.ToList())
                    {
                        ScreenExtensions.TryDeactivate(item, true);
                        Release(item);
                    }
                    Items.Clear();
                }
            }

            /// <summary>
            /// Holds many items, all active while the conductor is.
            /// </summary>
            public class AllActive : ConductorBase<T>
            {
                /// <summary>
                /// This stub offers only a parameterless constructor. Caliburn.Micro's AllActive
                /// also has one taking openPublicItems, which adds the conductor's public
                /// properties of type T as items when it initializes.
                /// </summary>
                public AllActive()
                {
                    Items.CollectionChanged += OnItemsChanged;
                }

                public BindableCollection<T> Items { get; } = new BindableCollection<T>();

                public override void ActivateItem(T item)
                {
                    if (item == null)
                        return;
                    item = EnsureItem(item);
                    if (IsActive)
                        ScreenExtensions.TryActivate(item);
                }

                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                        return;
                    if (!close)
                        ScreenExtensions.TryDeactivate(item, false);
                    else
                        CanCloseAll(new[] { item }, canClose =>
                        {
                            if (!canClose)
                                return;
                            ScreenExtensions.TryDeactivate(item, true);
                            Items.Remove(item);
                        });
                }

                protected override T EnsureItem(T newItem)
                {
                    if (!Items.Contains(newItem))
                        Items.Add(newItem);
                    return base.EnsureItem(newItem);
                }

                public override void CanClose(Action<bool> callback)
                {
                    CanCloseAll(Items.ToList(), callback);
                }

                protected override void OnActivate()
                {
                    foreach (var item in Items.ToList())
                        ScreenExtensions.TryActivate(item);
                }

                protected override void OnDeactivate(bool close)
                {
                    foreach (var item in Items.ToList())
                        ScreenExtensions.TryDeactivate(item, close);
                    if (!close)
                        return;
                    foreach (var item in Items.ToList())
                        Release(item);
                    Items.Clear();
                }
            }
        }
    }
}
