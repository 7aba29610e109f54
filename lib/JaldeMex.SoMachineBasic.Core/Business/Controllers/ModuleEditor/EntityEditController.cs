using System;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// A configuration form of one object of the project: the form edits a copy; Apply stores a
    /// valid copy in the object, Cancel puts the object's values back in the copy.
    /// </summary>
    public abstract class EntityEditController : ModuleEditorController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityEditController"/> class.
        /// </summary>
        /// <param name="entity">The object of the project.</param>
        protected EntityEditController(EntityBase entity)
        {
            this.Entity = entity;
            this.Edited = (EntityBase)Activator.CreateInstance(entity.GetType());
            this.Edited.CopyValuesFrom(entity);
        }

        /// <summary>
        /// Gets the object of the project.
        /// </summary>
        public EntityBase Entity { get; }

        /// <summary>
        /// Gets the copy the form edits.
        /// </summary>
        public EntityBase Edited { get; }

        /// <summary>
        /// Tells whether the form was changed and holds values the project can take.
        /// </summary>
        public virtual bool ApplyCommandCanExecute()
        {
            return this.CancelCommandCanExecute() && this.IsValid();
        }

        /// <summary>
        /// Stores the form in the project.
        /// </summary>
        public virtual void ApplyCommandExecute()
        {
            this.Entity.CopyValuesFrom(this.Edited);
        }

        /// <summary>
        /// Tells whether the form was changed.
        /// </summary>
        public virtual bool CancelCommandCanExecute()
        {
            return !this.Entity.HasSameValues(this.Edited);
        }

        /// <summary>
        /// Puts the project's values back in the form.
        /// </summary>
        public virtual void CancelCommandExecute()
        {
            this.Edited.CopyValuesFrom(this.Entity);
        }

        /// <summary>
        /// Tells whether the form holds values the project can take.
        /// </summary>
        protected virtual bool IsValid()
        {
            return true;
        }
    }
}
