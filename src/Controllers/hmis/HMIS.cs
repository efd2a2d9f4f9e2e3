namespace belmedor.api.Belmedor.Controllers.hmis { }
