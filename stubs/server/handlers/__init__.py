"""Handler modules of the server stand-in: each defines handle(req) -> (status, content type, bytes) or None."""
