namespace Norsarex.WebPropertyGrid.Core
{
   using Microsoft.AspNetCore.Http;
   using Microsoft.AspNetCore.Mvc.Rendering;


   /// <summary>
   /// Provides extension methods for <see cref="IHtmlHelper"/> to create WebPropertyGrid controls.
   /// </summary>
   public static class MvcExtensions
   {
      /// <summary>
      /// Creates a new WebPropertyGrid control with the specified ID.
      /// </summary>
      /// <param name="helper">The <see cref="IHtmlHelper"/> instance.</param>
      /// <param name="id">The ID for the control.</param>
      /// <returns>A <see cref="WebPropertyGridBuilder"/> instance.</returns>
      public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(
          this IHtmlHelper helper,
          string id)
      {
         return new WebPropertyGridBuilder(id);
      }

      /// <summary>
      /// Creates a new WebPropertyGrid control with the specified ID and form collection.
      /// </summary>
      /// <param name="helper">The <see cref="IHtmlHelper"/> instance.</param>
      /// <param name="id">The ID for the control.</param>
      /// <param name="form">The form collection to use for the control.</param>
      /// <returns>A <see cref="WebPropertyGridBuilder"/> instance.</returns>
      public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(
          this IHtmlHelper helper,
          string id,
          IFormCollection form)
      {
         return new WebPropertyGridBuilder(id, form);
      }

      /// <summary>
      /// Extension method for MVC's IHtmlHelper that returns the given WebPropertyGridBuilder.
      /// </summary>
      /// <param name="helper">The IHtmlHelper instance.</param>
      /// <param name="builder">The WebPropertyGridBuilder instance.</param>
      /// <returns>The same WebPropertyGridBuilder instance.</returns>
      public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(
          this IHtmlHelper helper,
          WebPropertyGridBuilder builder)
      {
         return builder;
      }


   }
}
